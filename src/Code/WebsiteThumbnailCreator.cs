/*
 * Renders the preview web page into an image file. CreateThumbnail sizes an off-screen WebBrowser
 * to a fixed 1280x1024 client area. It then navigates to Default.aspx on localhost, at the port
 * from the previewWebserverPort app setting. When loading completes, the handler draws the browser
 * into a bitmap, scales it to fit the requested size and saves it to the file name from the
 * constructor. The file is written later in that event, not inside CreateThumbnail.
 */
namespace ThemeGenerator.Code
{
  using System;
  using System.Configuration;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using System.Windows.Media;

  public class WebsiteThumbnailCreator
  {
    #region Private consts...

    private const int s_clientWidth = 1280;
    private const int s_clientHeight = 1024;

    #endregion Private consts...

    #region Private member vars...

    // member variables
    private WebBrowser _browser;
    private int _width;
    private int _height;
    private string _filename;

    #endregion Private member vars...

    #region Public ctors...

    public WebsiteThumbnailCreator(string filename, int width, int height)
    {
      _filename = filename;
      _width = width;
      _height = height;

      _browser = new WebBrowser();
      _browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
    }

    #endregion Public ctors...

    #region Public methods...

    public void CreateThumbnail()
    {
      _browser.Width = s_clientWidth;
      _browser.Height = s_clientHeight;
      _browser.ScrollBarsEnabled = false;
      // Navigation only starts the load; the capture happens when DocumentCompleted fires.
      _browser.Navigate(new Uri("http://localhost:" + ConfigurationManager.AppSettings["previewWebserverPort"] + "/Default.aspx"));
    }

    #endregion Public methods...

    #region Event handlers...

    private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
      // Captures at full client size before scaling.
      Bitmap bitmap = new Bitmap(s_clientWidth, s_clientHeight);
      _browser.DrawToBitmap(bitmap, new Rectangle(0, 0, s_clientWidth, s_clientHeight));
      // resize disposes the source bitmap through its using block, so only the resized copy is
      // disposed here.
      using (Bitmap newBitmap = resize(bitmap, _width, _height))
      {
        newBitmap.Save(_filename);
      }
    }

    #endregion Event handlers...

    #region Private methods...

    private Bitmap resize(Bitmap srcimg, int MaxWidth, int MaxHeight)
    {
      Bitmap newImg = null;
      using (System.Drawing.Image img = srcimg)
      {
        // A limit of zero or less means no limit on that side.
        int nMaxWidth = MaxWidth > 0 ? MaxWidth : img.Width;
        int nMaxHeight = MaxHeight > 0 ? MaxHeight : img.Height;

        double resizeWidth = (double)nMaxWidth / img.Width;
        double resizeHeight = (double)nMaxHeight / img.Height;

        // The smaller ratio keeps the aspect ratio. For example, limits 200x200 on 1280x1024 give
        // ratios 0.15625 and 0.1953, so the result is 200x160. The ratio is capped at 1, so images
        // are never enlarged.
        double percent = resizeHeight < resizeWidth ? resizeHeight : resizeWidth;

        percent = percent > 1 ? 1 : percent;

        // The cast truncates toward zero.
        int newWidth = (int)(percent * img.Width);
        int newHeight = (int)(percent * img.Height);

        newImg = new Bitmap(newWidth, newHeight);
        using (Graphics g = Graphics.FromImage(newImg))
        {
          g.CompositingQuality = CompositingQuality.HighQuality;
          g.SmoothingMode = SmoothingMode.HighQuality;
          g.InterpolationMode = InterpolationMode.HighQualityBicubic;
          g.DrawImage(img, new System.Drawing.Rectangle(0, 0, newWidth, newHeight));
          g.Save();
        }
      }
      return newImg;
    }

    #endregion Private methods...

  }
}
