/*
 * Runs GeneratorProject against the one template shipped beside the test binaries and checks
 * loading, names from resources, modification tracking, and a save-and-open round trip.
 * shippedTemplate locates the file, and newTheme loads it into a fresh project. Several asserts
 * depend on that template's contents: the header, content and footer areas, the Home and Search
 * buttons, and the positions of particular groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using ThemeGenerator.Code;
using Xunit;

namespace ThemeGenerator.Tests
{
	public class ProjectTests
	{
		/// <summary>
		/// The shipped template, as GeneratorProject.AvailableTemplates finds it beside the program.
		/// </summary>
		private static GeneratorProjectTemplate shippedTemplate()
		{
			// BaseDirectory is the folder the tests run from, so the Templates folder must be
			// copied there; Assert.Single fails as soon as a second template is added.
			string[] paths = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"), "*.xml");
			Assert.Single(paths);
			return new GeneratorProjectTemplate(paths[0]);
		}

		private static GeneratorProject newTheme()
		{
			GeneratorProject project = new GeneratorProject();
			project.Load(shippedTemplate().Filename);
			return project;
		}

		[Fact]
		public void ANewThemeLoadsTheShippedTemplate()
		{
			GeneratorProjectTemplate template = shippedTemplate();
			// Name drops the extension, so this only passes if the file is Basic.xml.
			Assert.Equal("Basic", template.Name);

			GeneratorProject project = new GeneratorProject();
			int projectChanges = 0;
			project.ProjectChanged += (sender, e) => projectChanges++;
			project.Load(template.Filename);

			// Loading a template raises ProjectChanged exactly once and leaves ProjectPath empty
			// and IsModified false, so a template never looks like a saved, edited project.
			Assert.Equal(1, projectChanges);
			Assert.Equal(string.Empty, project.ProjectPath);
			Assert.False(project.IsModified);

			XmlDocument doc = new XmlDocument();
			doc.Load(template.Filename);
			// The capture group takes the text between the quotes, so Tag="header" gives header;
			// each tag must resolve through GetArea to an area of the same name.
			MatchCollection areaTags = Regex.Matches(doc.SelectSingleNode("/theme/xaml").InnerText, "Tag=\"([^\"]+)\"");
			Assert.NotEmpty(areaTags);
			foreach (Match tag in areaTags)
			{
				Assert.Equal(tag.Groups[1].Value, project.GetArea(tag.Groups[1].Value).Name);
			}

			Assert.Equal(new string[] { "Home", "Search" }, project.Buttons.ConvertAll(button => button.Name).ToArray());
			Assert.Equal("homeButton", project.Buttons[0].CssClassName);
		}

		[Fact]
		public void SkinSettingsAreNamedFromTheSkinSettingsResources()
		{
			GeneratorProject project = newTheme();
			int settings = 0;
			foreach (string areaName in new string[] { "header", "content", "footer" })
				foreach (SkinControl control in project.GetArea(areaName).SkinControls)
					foreach (SkinControlSettingsGroup group in control.SkinControlSettingsGroups)
						foreach (SkinControlSetting setting in group.SkinControlSettings)
						{
							// Every setting in the three areas must have a resource name that
							// differs from its raw name; the count below keeps the loops from
							// passing with nothing checked.
							Assert.NotEqual(setting.Name, setting.LocalizedName);
							settings++;
						}
			Assert.NotEqual(0, settings);
			Assert.Equal("Text color", project.GetArea("header").SkinControls[0].SkinControlSettingsGroups[0].SkinControlSettings[0].LocalizedName);

			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<setting name='NoSuchSetting' type='text' value='' />");
			// A setting with no resource entry keeps its raw name.
			Assert.Equal("NoSuchSetting", new SkinControlSetting(doc.DocumentElement).LocalizedName);
		}

		[Fact]
		public void EditedValuesMarkTheProjectAndSurviveSaveAndOpen()
		{
			GeneratorProject project = newTheme();
			List<object> senders = new List<object>();
			project.ModificationOccurred += (sender, e) => senders.Add(sender);

			CssStyle style = project.GetArea("header").CssClasses[0].CssStyles.Find(s => s.Name == "background-color");
			SkinControlSetting setting = project.GetArea("content").SkinControls[0].SkinControlSettingsGroups[1].SkinControlSettings[0];
			Button button = project.Buttons[1];

			// Assigning the current value raises no event and leaves IsModified false, so only a
			// real change counts.
			style.Value = style.Value;
			setting.Value = setting.Value;
			button.Value = button.Value;
			Assert.Empty(senders);
			Assert.False(project.IsModified);

			style.Value = "#000000";
			Assert.True(project.IsModified);
			// IsModified is cleared between edits so that each assert proves that one edit alone
			// marked the project.
			project.IsModified = false;
			setting.Value = "#123456";
			Assert.True(project.IsModified);
			project.IsModified = false;
			button.Value = project.Buttons[0].Value;
			Assert.True(project.IsModified);
			// Each event arrives with the edited item itself as sender, in the order the edits
			// were made.
			Assert.Equal(new object[] { style, setting, button }, senders.ToArray());

			// A random file name in the temp folder keeps parallel or repeated runs from clashing.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mwpsk");
			try
			{
				// Saving clears IsModified and makes the saved path the project's path.
				project.Save(path);
				Assert.False(project.IsModified);
				Assert.Equal(path, project.ProjectPath);

				GeneratorProject opened = new GeneratorProject();
				opened.Load(path);
				Assert.Equal(path, opened.ProjectPath);
				Assert.Equal("#000000", opened.GetArea("header").CssClasses[0].CssStyles.Find(s => s.Name == "background-color").Value);
				Assert.Equal("#123456", opened.GetArea("content").SkinControls[0].SkinControlSettingsGroups[1].SkinControlSettings[0].Value);
				// Button 1 was given button 0's value before saving, so the reopened button 1 must
				// match the original button 0.
				Assert.Equal(project.Buttons[0].Value, opened.Buttons[1].Value);
			}
			finally
			{
				// The finally block removes the file even when an assert fails; File.Delete does
				// not throw when the file is missing.
				File.Delete(path);
			}
		}
	}
}
