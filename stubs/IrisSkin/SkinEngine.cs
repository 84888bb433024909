// Stand-in for the commercial IrisSkin skin renderer, which no package registry serves: it holds
// the settings the forms' designers give it and paints nothing, so the forms keep the look of the
// platform. The serial number is kept as given and never checked.
using System.ComponentModel;
using System.IO;

namespace Sunisoft.IrisSkin
{
	public class SkinEngine : Component
	{
		public SkinEngine(Component owner)
		{
		}

		public string SerialNumber { get; set; }

		public bool SkinAllForm { get; set; }

		public bool SkinDialogs { get; set; }

		public string SkinFile { get; set; }

		public bool SkinScrollBar { get; set; }

		public Stream SkinStreamMain { get; set; }
	}
}
