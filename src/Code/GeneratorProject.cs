/*
 * Holds one theme project as an XmlDocument and builds Area and Button objects from its nodes when
 * a file is loaded. Their modification events feed IsModified and ModificationOccurred, and Load
 * ends by raising ProjectChanged. AreaXaml turns the document's xaml node into a live object tree
 * and replaces #name# markers with localized area titles. GenerateFiles turns the loaded document
 * into a theme folder: a skin file, CSS files, PNG images, an optional sidebar file and a
 * thumbnail. Load must run before AreaXaml, GetArea, Save or file generation can use the document.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Xml;

using Microsoft.Win32;

namespace ThemeGenerator.Code
{
	/// <summary>
	/// Serves as the shared data model that the application and its controls find under the
	/// dataModel resource key.
	/// </summary>
	public class GeneratorProject : INotifyPropertyChanged, IModificationTracker
	{
		#region INotifyPropertyChanged Interface Implementation

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region IModificationTracker Interface Implementation

		private EventHandler _onModification;
		/// <summary>
		/// Handlers attached here see edits from any area or button, with the original sender
		/// passed through.
		/// </summary>
		public event EventHandler ModificationOccurred
		{
			add { _onModification += value; }
			remove { _onModification -= value; }
		}

		#endregion

		private EventHandler _onProjectChanged;

		#region Public Events

		public event EventHandler ProjectChanged
		{
			add { _onProjectChanged += value; }
			remove { _onProjectChanged -= value; }
		}
		
		#endregion

		#region Public Properties

		/// <summary>
		/// Scans the Templates folder again on every read and returns a new list with one template
		/// for each .xml file found.
		/// </summary>
		public List<GeneratorProjectTemplate> AvailableTemplates
		{
			get
			{
				List<GeneratorProjectTemplate> availableTemplates = new List<GeneratorProjectTemplate>();
				string[] templatePaths = Directory.GetFiles(Path.Combine(App.ApplicationDirectory, "Templates"), "*.xml");
				foreach (string templatePath in templatePaths)
				{
					availableTemplates.Add(new GeneratorProjectTemplate(templatePath));
				}

				return availableTemplates;
			}
		}

		/// <summary>
		/// Parses the XAML again on every read, so each caller gets a new object tree. It returns
		/// null when no document is loaded or the document has no /theme/xaml node.
		/// </summary>
		public object AreaXaml
		{
			get
			{
				if (_doc == null)
				{
					return null;
				}

				XmlNode areaXamlNode = _doc.SelectSingleNode("/theme/xaml");
				if (areaXamlNode != null)
				{
					string xaml = areaXamlNode.InnerText;

					// A marker is text between two # signs that contains no #, quote or <
					// character. For example, #Header# is replaced by the title that localize
					// finds for the area named Header.
					xaml = Regex.Replace(xaml, @"#[^#""<]+#", localize);

					return XamlReader.Load(XmlReader.Create(new StringReader(xaml)));
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Picks the title for the area named inside the match. A title whose lang matches the
		/// current two-letter UI language and is not blank wins at once, and it is returned
		/// untrimmed. Titles without a lang attribute act as a fallback, and the last non-blank one
		/// is used, trimmed. If nothing fits, the marker becomes an empty string.
		/// </summary>
		private string localize(Match m)
		{
			string localized = string.Empty;
			string lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();

			// Substring strips the leading and trailing #, so #Header# gives the name Header.
			XmlNodeList languageNodes = _doc.SelectNodes("//area[@name='" + m.Value.Substring(1, m.Value.Length - 2) + "']/text/title");

			foreach (XmlNode node in languageNodes)
			{
				if (node.Attributes["lang"] != null)
				{
					if (node.Attributes["lang"].Value.ToLower() == lang &&
						node.InnerText.Trim() != string.Empty)
					{
						localized = node.InnerText;
						break;
					}
				}
				else if (node.InnerText.Trim() != string.Empty)
				{
					localized = node.InnerText.Trim();
				}
			}

			return localized;
		}

		public List<Button> Buttons
		{
			get
			{
				return _buttons;
			}
		}

		public bool IsModified
		{
			get
			{
				return _isModified;
			}
			set
			{
				_isModified = value;
				firePropertyChanged("IsModified");
			}
		}

		public string ProjectPath
		{
			get
			{
				return _projectPath;
			}
			set
			{
				_projectPath = value;
				firePropertyChanged("ProjectPath");
			}
		}
		
		#endregion

		#region Private Methods

		/// <summary>
		/// Sets IsModified before forwarding, so listeners of ModificationOccurred already see the
		/// project as modified.
		/// </summary>
		private void modificationOccurred(object sender, EventArgs e)
		{
			IsModified = true;
			if (_onModification != null)
			{
				_onModification(sender, e);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Looks the area up by its name attribute. Like any Dictionary indexer, it throws
		/// KeyNotFoundException for a name that was not loaded.
		/// </summary>
		public Area GetArea(string name)
		{
			return _areas[name];
		}

		public bool OpenProject()
		{
			OpenFileDialog openProjectDialog = new OpenFileDialog();
			openProjectDialog.AddExtension = true;
			openProjectDialog.DefaultExt = ".mwpsk";
			openProjectDialog.DereferenceLinks = true;
			openProjectDialog.ValidateNames = true;
			openProjectDialog.Filter = "MWPSK Themes|*.mwpsk;";
			openProjectDialog.CheckFileExists = true;
			openProjectDialog.CheckPathExists = true;
			openProjectDialog.Multiselect = false;
			
			// The dialog is owned by the first open window of the application. The method returns
			// true only after a file has been chosen and loaded.
			bool? showDialogResult = openProjectDialog.ShowDialog(Application.Current.Windows[0]);
			if (showDialogResult.HasValue && showDialogResult.Value)
			{
				Load(openProjectDialog.FileName);
				return true;
			}

			return false;
		}

		/// <summary>
		/// ProjectPath is updated before writing, and IsModified is cleared only once the save has
		/// succeeded.
		/// </summary>
		public void Save(string path)
		{
			ProjectPath = path;
			_doc.Save(path);
			IsModified = false;
		}

		public void Load(string path)
		{
			// Only .mwpsk files become the project path, so a project started from any other file,
			// such as a template, has no path of its own.
			if (path.EndsWith(".mwpsk"))
			{
				ProjectPath = path;
			}
			else
			{
				ProjectPath = string.Empty;
			}

			_doc = new XmlDocument();
			// Setting XmlResolver to null stops the document from fetching external resources such
			// as DTDs while it loads.
			_doc.XmlResolver = null;
			_doc.Load(path);

			_areas = new Dictionary<string, Area>();
			XmlNodeList areaNodes = _doc.SelectNodes("/theme/area");
			Area currArea;
			foreach (XmlNode areaNode in areaNodes)
			{
				currArea = new Area(areaNode);
				currArea.ModificationOccurred += modificationOccurred;

				// Areas are keyed by their name attribute, so Dictionary.Add throws if two areas
				// share a name.
				_areas.Add(areaNode.Attributes["name"].Value, currArea);
			}
			// Bindings are told to re-read AreaXaml, because it is built from the new document.
			firePropertyChanged("AreaXaml");

			_buttons = new List<Button>();
			XmlNodeList buttonNodes = _doc.SelectNodes("/theme/buttons/button");
			Button currButton;
			foreach (XmlNode buttonNode in buttonNodes)
			{
				currButton = new Button(buttonNode);
				currButton.ModificationOccurred += modificationOccurred;

				_buttons.Add(currButton);
			}
			firePropertyChanged("Buttons");

			// Cleared after the areas and buttons are rebuilt, so loading itself never leaves the
			// project marked as modified.
			IsModified = false;

			// Raised last, so listeners see the fully loaded state.
			if (_onProjectChanged != null) { _onProjectChanged(this, new EventArgs()); }
		}

		public void GeneratePreviewFiles()
		{
			string destination = Path.Combine(
				App.ApplicationDirectory,
				ConfigurationManager.AppSettings["previewWebserverRootFolder"] + @"\App_Themes\Preview");

			GenerateFiles(destination);
		}

		/// <summary>
		/// Creates the output folder and its _images subfolder if they are missing. Existing files
		/// with the same names are overwritten.
		/// </summary>
		public void GenerateFiles(string folder)
		{
			string imageFolder = Path.Combine(folder, "_images/");

			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}

			if (!Directory.Exists(imageFolder))
			{
				Directory.CreateDirectory(imageFolder);
			}

			StringBuilder skinContents = new StringBuilder();
			// Theme.skin starts with the static skin content, followed by the top and bottom
			// markup wrapped in TemplatedContent elements with SkinID Top and Bottom.
			skinContents.AppendLine(_doc.SelectSingleNode("/theme/staticSkinContent").InnerText.Trim());
			skinContents.AppendLine("<cc1:TemplatedContent runat=\"server\" SkinID=\"Top\">");
			skinContents.AppendLine("<ContentTemplate>");
			skinContents.AppendLine(_doc.SelectSingleNode("/theme/markup/top").InnerText.Trim());
			skinContents.AppendLine("</ContentTemplate>");
			skinContents.AppendLine("</cc1:TemplatedContent>");
			skinContents.AppendLine("<cc1:TemplatedContent runat=\"server\" SkinID=\"Bottom\">");
			skinContents.AppendLine("<ContentTemplate>");
			skinContents.AppendLine(_doc.SelectSingleNode("/theme/markup/bottom").InnerText.Trim());
			skinContents.AppendLine("</ContentTemplate>");
			skinContents.AppendLine("</cc1:TemplatedContent>");

			StringBuilder controlSettings;
			bool isDefaultControlGroup;
			string imageFilename;
			foreach (Area currArea in _areas.Values)
			{
				foreach (SkinControl control in currArea.SkinControls)
				{
					// Each skin control becomes one element. Its SkinID attribute is added only
					// when the SkinID is not empty.
					skinContents.Append(string.Format("<{0} runat=\"server\"", control.ControlName));
					if (control.SkinID != string.Empty)
						skinContents.Append(string.Format(" SkinID=\"{0}\"", control.SkinID));

					controlSettings = new StringBuilder();
					foreach (SkinControlSettingsGroup settingsGroup in control.SkinControlSettingsGroups)
					{
						// A settings group named like the control itself, compared
						// case-insensitively, writes its settings as attributes of the control's
						// own tag. Any other group becomes a child element. For example, a group
						// HeaderStyle gives a child element that starts with <HeaderStyle.
						isDefaultControlGroup = settingsGroup.Name.Equals(control.ControlName, StringComparison.CurrentCultureIgnoreCase);

						if (!isDefaultControlGroup)
							controlSettings.Append(string.Format("<{0}", settingsGroup.Name));

						foreach (SkinControlSetting setting in settingsGroup.SkinControlSettings)
						{
							// Empty values and label-type entries never reach the output.
							if (setting.Value == string.Empty || setting.Type == "label")
								continue;

							if (setting.Type == "image")
							{
								// Gives the name area_setting.png with # and invalid file name
								// characters removed. For example, area Header with setting
								// BackImage gives Header_BackImage.png.
								imageFilename = string.Format("{0}_{1}", currArea.Name.Trim(), setting.Name.Trim());
								imageFilename = imageFilename.Replace("#", string.Empty) + ".png";
								foreach (char invalidChar in Path.GetInvalidFileNameChars())
									imageFilename = imageFilename.Replace(invalidChar.ToString(), string.Empty);
								
								writeImageFile(Path.Combine(imageFolder, imageFilename), setting.Value);

								if (isDefaultControlGroup)
									skinContents.Append(string.Format(" {0}=\"_images/{1}\"", setting.Name, imageFilename));
								else
									controlSettings.Append(string.Format(" {0}=\"_images/{1}\"", setting.Name, imageFilename));
							}
							else
							{
								if (isDefaultControlGroup)
									skinContents.Append(string.Format(" {0}=\"{1}\"", setting.Name, setting.Value));
								else
									controlSettings.Append(string.Format(" {0}=\"{1}\"", setting.Name, setting.Value));
							}
						}

						if (!isDefaultControlGroup)
							controlSettings.AppendLine("/>");
					}

					// Child group elements are buffered in controlSettings because the control's
					// own attributes must all be written before its opening tag is closed here.
					skinContents.AppendLine(">");
					skinContents.AppendLine(controlSettings.ToString());
					skinContents.AppendLine(string.Format("</{0}>", control.ControlName));
				}
			}

			using (StreamWriter skinFile = File.CreateText(Path.Combine(folder, "Theme.skin")))
				skinFile.Write(skinContents.ToString());

			string baseCssContents = _doc.SelectSingleNode("/theme/staticCssContent").InnerText.Trim();
			// base.css is written only when the static CSS content is not blank.
			if (baseCssContents != string.Empty)
				using (StreamWriter cssFile = File.CreateText(Path.Combine(folder, "base.css")))
					cssFile.Write(baseCssContents);

			StringBuilder cssContents;
			
			string cssImageFileName;
			foreach (Area currArea in _areas.Values)
			{
				// Each area gets its own file named after the area, holding one rule block per CSS
				// class.
				cssContents = new StringBuilder();
				foreach (CssClass cssClass in currArea.CssClasses)
				{
					cssContents.AppendLine(cssClass.Name);
					cssContents.AppendLine("{");
					foreach (CssStyle style in cssClass.CssStyles)
					{
						if (style.Value.Trim() == string.Empty || style.Type == "label")
							continue;

						if (style.Type != "image")
						{
							cssContents.AppendLine(style.Name + ": " + style.Value.Trim() + ";");
							continue;
						}

						// The image name is built from the area and the class name, not the style
						// name. For example, area Main with class #content gives Main_content.png.
						cssImageFileName = string.Format("{0}_{1}", currArea.Name.Trim(), cssClass.Name.Trim());
						cssImageFileName = cssImageFileName.Replace("#", string.Empty) + ".png";
						foreach (char invalidChar in Path.GetInvalidFileNameChars())
							cssImageFileName = cssImageFileName.Replace(invalidChar.ToString(), string.Empty);

						writeImageFile(Path.Combine(imageFolder, cssImageFileName), style.Value);

						cssContents.AppendLine(string.Format("background-image: url(_images/{0});", cssImageFileName));
					}
					cssContents.AppendLine("}");
				}

				using (StreamWriter currAreaCssFile = File.CreateText(Path.Combine(folder, currArea.Name + ".css")))
					currAreaCssFile.Write(cssContents.ToString());
			}

			StringBuilder buttonCssContents = new StringBuilder();
			foreach (Button button in _buttons)
			{
				// Buttons without an image add no CSS rule and no file.
				if (button.Value != null)
				{
					BitmapImage image = new BitmapImage();
					image.BeginInit();
					// The image is decoded only to read its pixel size, which becomes the width
					// and height of the a.CssClassName rule.
					image.StreamSource = new MemoryStream(Convert.FromBase64String(button.Value));
					image.EndInit();

					buttonCssContents.Append("a.");
					buttonCssContents.AppendLine(button.CssClassName);
					buttonCssContents.AppendLine("{");
					buttonCssContents.AppendLine("    display: block;");
					buttonCssContents.AppendLine("    background-position: center;");
					buttonCssContents.AppendLine("    background-repeat: no-repeat;");
					buttonCssContents.AppendLine(string.Format("    width: {0}px;", image.PixelWidth));
					buttonCssContents.AppendLine(string.Format("    height: {0}px;", image.PixelHeight));
					buttonCssContents.AppendLine(string.Format("    background-image: url(_images/{0}.png);", button.CssClassName));
					buttonCssContents.AppendLine("}");
					buttonCssContents.AppendLine();

					writeImageFile(Path.Combine(imageFolder, button.CssClassName + ".png"), button.Value);
				}
			}

			// Buttons.css is always written, even when no button has an image.
			using (StreamWriter buttonCssFile = File.CreateText(Path.Combine(folder, "Buttons.css")))
				buttonCssFile.Write(buttonCssContents.ToString());

			string sidebarContents = _doc.SelectSingleNode("/theme/markup/sidebar").InnerText.Trim();
			if (sidebarContents != string.Empty)
				using (StreamWriter sidebarFile = File.CreateText(Path.Combine(folder, "sidebar.xsl")))
					sidebarFile.Write(sidebarContents);

			// Creates thumbnail.jpg in the output folder.
			WebsiteThumbnailCreator thumbnailCreator = new WebsiteThumbnailCreator(Path.Combine(folder, "thumbnail.jpg"), 105, 79);
			thumbnailCreator.CreateThumbnail();
		}

		/// <summary>
		/// Decodes the base64 data and re-encodes it as PNG whatever its source format, which is
		/// why every image reference here ends in .png.
		/// </summary>
		private void writeImageFile(string fullPath, string base64Image)
		{
			BitmapImage image = new BitmapImage();
			image.BeginInit();
			image.StreamSource = new MemoryStream(Convert.FromBase64String(base64Image));
			image.EndInit();

			PngBitmapEncoder encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(image));
			using (FileStream fileStream = File.Create(fullPath, 1024, FileOptions.Asynchronous))
			{
				encoder.Save(fileStream);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Nothing is raised when no handler is attached.
		/// </summary>
		private void firePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Member Variables

		private string _projectPath;
		private XmlDocument _doc;
		private Dictionary<string, Area> _areas;
		private List<Button> _buttons;
		private bool _isModified;

		#endregion
	}
}
