using System;
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace TransferFormat.ContentType.Matrix
{
	/// <summary>
	/// Line style used in matrix exercises: a line type and a width.
	/// </summary>
	[Serializable]
	public class LineForm : INotifyPropertyChanged, IComparable
	{
		public LineForm()
		{
		}

		public LineForm(LineType oType, Double dWidth)
			: this()
		{
			Type = oType;
			LineWidth = dWidth;
		}

		public enum LineType
		{
			None,
			ChalkLine
		}

		/// <summary>
		/// Defaults are None and width 0 when built with the parameterless constructor, as XML
		/// deserialization does.
		/// </summary>
		private LineType m_oLineType;
		private Double m_dLineWidth;

		/// <summary>
		/// Wird ausgelost, wenn eine Eigenschaft im bzw. innerhalb des Elements geändert wurde
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Typ der Kreidelinie
		/// </summary>
		[System.Xml.Serialization.XmlElement(Order = 1)]
		public LineType Type
		{
			get
			{
				return m_oLineType;
			}

			set
			{
				m_oLineType = value;
				OnPropertyChanged("Type");
			}
		}

		/// <summary>
		/// Wert für die Kreidelinien-Dicke
		/// </summary>
		[System.Xml.Serialization.XmlElement(Order = 2)]
		public Double LineWidth
		{
			get
			{
				return m_dLineWidth;
			}

			set
			{
				m_dLineWidth = value;
				OnPropertyChanged("LineWidth");
			}
		}

		protected void OnPropertyChanged(String strObjectName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
			}
		}

		/// <summary>
		/// Vergleicht die einzelnen Properties des LineForm und gibt das Ergebnis zurück.
		/// </summary>
		/// <param name="obj">Endzustand</param>
		/// <returns>Ergebnis des EVergleichs der LineForms</returns>
		public Int32 CompareTo(Object obj)
		{
			LineForm oLine = obj as LineForm;
			Int32 iResult = -1;

			if (null != oLine)
			{
				//Vergleicht die Linienform
				iResult = Type.CompareTo(oLine.Type);

				//Vergleicht die Linienbreite
				if (0 == iResult)
				{
					iResult = LineWidth.CompareTo(oLine.LineWidth);
				}
			}

			return iResult;
		}

		/// <summary>
		/// Vergleicht LineForms auf Gleichheit.
		/// </summary>
		/// <param name="obj">zu vergleichende LineForm</param>
		/// <returns>bool ob verglichener LineForm gleich oder ungleich zum LineForm ist</returns>
		public override Boolean Equals(Object obj)
		{
			LineForm oLine = obj as LineForm;

			return null != oLine && (Type.Equals(oLine.Type) && LineWidth.Equals(oLine.LineWidth));
		}

		/// <summary>
		/// Benötigt, da bei equals und == eine eigenes implementiert war.
		/// </summary>
		/// <returns>int base.GetHashCode();</returns>
		public override Int32 GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Erzeugt eine tiefe Kopie des LineForm-Objekts
		/// </summary>
		/// <returns>Neues LineForm-Objekt</returns>
		public LineForm Copy()
		{
			LineForm oNew = new LineForm();

			DoCopy(oNew);

			return oNew;
		}

		/// <summary>
		/// Writes the fields directly, so the copy raises no change events.
		/// </summary>
		protected void DoCopy(LineForm oCopy)
		{
			oCopy.m_dLineWidth = m_dLineWidth;
			oCopy.m_oLineType = m_oLineType;
		}

		public void ModifyForPrint(Boolean bHideSolution, Boolean bHideBackground, Boolean bFontcolorBlack)
		{
			// Absichtlich leer, damit für Matrix in Quersumme definiert.
		}

		/// <summary>
		/// Uebernimmt alle Attribute bei denen der Wert im mergeobjekt anders ist als im bestehenden Objekt.
		/// </summary>
		/// <param name="oMergeobject">LineForm-Objekt aus dem die Attribute uebernommen werden sollen.</param>
		public void Merge(LineForm oMergeobject)
		{
			DoMerge(oMergeobject);
		}

		/// <summary>
		/// Assigns only differing values, so each property raises a notification at most once per
		/// merge.
		/// </summary>
		protected void DoMerge(LineForm oMergeobject)
		{
			if (ReferenceEquals(oMergeobject, null))
			{
				throw new ArgumentNullException("oMergeobject");
			}

			if (oMergeobject.m_dLineWidth != m_dLineWidth)
			{
				LineWidth = oMergeobject.m_dLineWidth;
			}

			if (oMergeobject.m_oLineType != m_oLineType)
			{
				Type = oMergeobject.m_oLineType;
			}
		}
	}
}
