using System;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	/// <summary>
	/// Stellt eine Entität des t-Pad HomeAreas Bereiches dar.
	/// </summary>
	[Serializable()]
	public class SeriesHomeArea : ObjectFromDB
	{
		private string m_strRelativePictureURL;

		/// <summary>
		/// Konstruktor zur Deserialisierung
		/// </summary>
		public SeriesHomeArea() { }
		/// <summary>
		/// Konstruktor zum Erstellen der Instanz
		/// </summary>
		/// <param name="iID">Primärschlüssel des Datensatzes in der DB</param>
		/// <param name="strURL">Der relative Pfad auf das Ressourcenobjekt auf der Festplatte.</param>
		public SeriesHomeArea(int iID, string strURL) :
			base(iID)
		{
			// This field is separate from SeriesElement's field of the same name, because
			// SeriesHomeArea derives from ObjectFromDB.
			m_strRelativePictureURL = strURL;
		} // SeriesHomeArea(int, string)

		/// <summary>
		/// Der relative Pfad auf das Ressourcenobjekt auf der Festplatte.
		/// </summary>
		[XmlElement(Order = 2)]
		public string RelativePictureURL
		{
			get { return m_strRelativePictureURL; }
			set { m_strRelativePictureURL = value; OnPropertyChanged("RelativePictureURL"); }
		} // RelativePictureURL
	} // SeriesHomeArea
} // TransferFormat.LicenceExport
