/*
 * Checks rules of the model classes that read theme XML: which title and description win for the
 * UI language, which readonly values lock an item, how editable groups are counted, and how
 * resource texts fall back. node parses a string and hands back its root element.
 * titleAndDescription builds one of four model kinds from that element, so the theory runs the
 * same XML through each kind.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Xml;
using ThemeGenerator.Code;
using Xunit;

namespace ThemeGenerator.Tests
{
	public class ModelRulesTests
	{
		private static XmlNode node(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}

		/// <summary>
		/// Any kind other than area, class or control falls to the default branch, so the theory's
		/// "group" case builds a settings group.
		/// </summary>
		private static string[] titleAndDescription(string kind, XmlNode xmlNode)
		{
			switch (kind)
			{
				case "area":
					Area area = new Area(xmlNode);
					return new string[] { area.LocalizedTitle, area.LocalizedDescription };
				case "class":
					CssClass cssClass = new CssClass(xmlNode);
					return new string[] { cssClass.LocalizedTitle, cssClass.LocalizedDescription };
				case "control":
					SkinControl control = new SkinControl(xmlNode);
					return new string[] { control.LocalizedTitle, control.LocalizedDescription };
				default:
					SkinControlSettingsGroup group = new SkinControlSettingsGroup(xmlNode);
					return new string[] { group.LocalizedTitle, group.LocalizedDescription };
			}
		}

		[Theory]
		[InlineData("area")]
		[InlineData("class")]
		[InlineData("control")]
		[InlineData("group")]
		public void TitleAndDescriptionFollowTheUiLanguageThenTheLastUntaggedTextThenTheName(string kind)
		{
			// The UI culture belongs to the thread, so it is saved here and restored in finally;
			// otherwise later tests on the same thread would run under de-AT.
			CultureInfo before = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-AT");
			try
			{
				// The tagged text wins even after untagged ones and is kept as written; a blank tagged
				// text and another language are passed over.
				string[] tagged = titleAndDescription(kind, node(
					"<x name='n' controlname='n'><text>" +
					"<title>First</title><title lang='DE'> </title><title lang='en'>English</title>" +
					"<title lang='de'> Deutsch </title><title>Last</title>" +
					"<description>Plain</description><description lang='de'>Beschreibung</description>" +
					"</text></x>"));
				// Under de-AT, the title tagged de comes back untrimmed as " Deutsch ", although
				// the untagged "Last" follows it; the description tagged de likewise beats
				// "Plain".
				Assert.Equal(new string[] { " Deutsch ", "Beschreibung" }, tagged);

				string[] untagged = titleAndDescription(kind, node(
					"<x name='n' controlname='n'><text>" +
					"<title> First </title><title> Last </title><title>  </title><title lang='en'>English</title>" +
					"<description> Plain </description>" +
					"</text></x>"));
				// With no German text, the last non-blank untagged title " Last " wins and is
				// trimmed to "Last". The blank "  " after it and the English title are skipped, so
				// untagged texts are trimmed while tagged ones are not.
				Assert.Equal(new string[] { "Last", "Plain" }, untagged);

				string[] none = titleAndDescription(kind, node(
					"<x name='n' controlname='n'><text><title lang='en'>English</title><description> </description></text></x>"));
				// With no usable title, the name falls back to 'n'; both name and controlname are
				// set so every kind finds it. A blank description gives an empty string, not the
				// name.
				Assert.Equal(new string[] { "n", string.Empty }, none);
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = before;
			}
		}

		[Fact]
		public void OnlyReadonlyTrueLocksAStyleASettingOrAGroup()
		{
			foreach (string attribute in new string[] { "", " readonly='True'", " readonly='false'" })
			{
				// One element carries name, type and value so that all three constructors can read
				// the same node.
				string xml = "<x name='n' type='text' value=''" + attribute + " />";
				Assert.True(new CssStyle(node(xml)).IsEditable);
				Assert.True(new SkinControlSetting(node(xml)).IsEditable);
				Assert.True(new SkinControlSettingsGroup(node(xml)).IsEditable);
			}

			string locked = "<x name='n' type='text' value='' readonly='true' />";
			Assert.False(new CssStyle(node(locked)).IsEditable);
			Assert.False(new SkinControlSetting(node(locked)).IsEditable);
			Assert.False(new SkinControlSettingsGroup(node(locked)).IsEditable);
		}

		[Fact]
		public void HasMoreThanOneGroupCountsEditableGroupsOnly()
		{
			// Two groups, one of them readonly, count as one editable group, so the result is
			// false; with both editable (next assert) it is true.
			Assert.False(new SkinControl(node(
				"<control controlname='asp:Calendar'><groups><group name='asp:Calendar' /><group name='TitleStyle' readonly='true' /></groups></control>")).HasMoreThanOneGroup);
			Assert.True(new SkinControl(node(
				"<control controlname='asp:Calendar'><groups><group name='asp:Calendar' /><group name='TitleStyle' /></groups></control>")).HasMoreThanOneGroup);
		}

		[Fact]
		public void LocalizedTextsComeFromTheResourcesOrFallBack()
		{
			// A key that exists returns its resource text; a missing key returns a message naming
			// the key rather than throwing.
			Assert.Equal("Browse...", new LocalizedTextExtension("ButtonBrowse").ProvideValue(null));
			Assert.Equal("No string for key 'NoSuchKey' in Text.resx found!", new LocalizedTextExtension("NoSuchKey").ProvideValue(null));

			// A style name found in the resources gets its localized text; "cursor" has no entry
			// and keeps its raw name.
			Assert.Equal("Background color", new CssStyle(node("<style name='background-color' type='color' value='' />")).LocalizedName);
			Assert.Equal("cursor", new CssStyle(node("<style name='cursor' type='text' value='' />")).LocalizedName);
		}
	}
}
