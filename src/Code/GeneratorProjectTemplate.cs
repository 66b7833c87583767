using System.IO;

namespace ThemeGenerator.Code
{
	/// <summary>
	/// One theme template file that a new project can start from.
	/// </summary>
	public class GeneratorProjectTemplate
	{
		#region Constructor

		public GeneratorProjectTemplate(string filename)
		{
			_filename = filename;
		}

		#endregion

		#region Public Properties

		public string Filename
		{
			get { return _filename; }
		}

		/// <summary>
		/// The file name without its extension, as shown in the template list.
		/// </summary>
		public string Name
		{
			get { return Path.GetFileNameWithoutExtension(_filename); }
		}

		#endregion

		#region Member Variables

		private string _filename;

		#endregion
	}
}
