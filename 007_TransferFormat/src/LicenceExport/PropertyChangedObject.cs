using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	/// <summary>
	/// Eine Basisklasse für Objekte, die vom Setupssystem (.Net Anwendung) an die Datenbank übergeben werden können und ihre Werte an die INotifyPropertyChanged schicken.
	/// </summary>
	[XmlInclude(typeof(HomeLicencePacket))]
	[XmlInclude(typeof(ObjectFromDB))]
	[Serializable()]
	public abstract class PropertyChangedObject : INotifyPropertyChanged
	{
		#region INotifyPropertyChanged Members

		/// <summary>
		/// OnPropertyChangedEventhandler
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		/// <summary>
		/// Ruft den Event PropertyChanged des Interfaces INotifyPropertyChanged auf, wenn sich ein Wert der Klasse ändert.
		/// </summary>
		/// <param name="strObjectName">Der Name der Eigenschaft, die sich ändert</param>
		protected void OnPropertyChanged(String strObjectName)
		{
			// PropertyChanged is null when nobody has subscribed, and invoking it then would
			// throw.
			if (null != PropertyChanged)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
			}
		} // OnPropertyChanged(String)
	} // PropertyChangedObject
} // TransferFormat.LicenceExport
