using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;


namespace TransferFormat.StaticDynamicExercises.Objects
{
	/// <summary>
	/// Summary description for AssignFour2FourPage.
	/// </summary>
	[Serializable]
	public class AssignFour2FourPage:INotifyPropertyChanged
	{
		#region Props
		
		private List<AssignFour2FourElement> m_oPageElements;
		
		[XmlElement(Order=1)]
		public List<AssignFour2FourElement> PageElements
		{
			get{return m_oPageElements;}
			set
			{
				// Compares list references only; adding or removing elements in place raises no
				// notification.
				if (m_oPageElements!=value)
				{
					m_oPageElements=value;
					OnPropertyChanged("PageElements");
				}
			}
		}
		
		#endregion
		
		
		/// <summary>
		/// PageElements stays null until it is set or deserialized.
		/// </summary>
		public AssignFour2FourPage()
		{

		}
		

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Feuert das Event PropertyChanged.
		/// </summary>
		/// <param name="strObjectName">Name des aufrufenden Objektes, in den meisten Fällen der Name der Eigenschaft.</param>
		protected void OnPropertyChanged(string strObjectName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
		}

		#endregion		
		
		
	}
}
