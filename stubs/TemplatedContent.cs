// Stand-in for the preview website's own TemplatedContent control, which Theme.skin writes as
// cc1:TemplatedContent: the skin's ContentTemplate is instantiated into the control.
namespace PreviewWebsite
{
  using System.Web.UI;

  [ParseChildren(true)]
  [Themeable(true)]
  public class TemplatedContent : Control
  {
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate ContentTemplate { get; set; }

    protected override void CreateChildControls()
    {
      if (ContentTemplate != null)
        ContentTemplate.InstantiateIn(this);
    }
  }
}
