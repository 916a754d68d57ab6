using System;

namespace TransferFormat.StandardFormat
{
	/// <summary>
	/// Summary description for BackgroundImages.
	/// </summary>
	public struct BackgroundImageStruct
	{
		/// <summary>
		/// A struct, so copies are independent and changing a copy leaves the stored value
		/// unchanged.
		/// </summary>
		public string DisplayName { get; set; }

		public string OriginalFileName { get; set; }

		public Uri File { get; set; }
	}
}
