using System;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Util
{
	/// <summary>
	/// Ergebnis-Container für Kategorien-Informationen
	/// </summary>
	[Serializable]
	public class CategoryResult
	{

		/// <summary>
		/// Die Kategorie
		/// </summary>
		private Category m_oCategory;
		
		/// <summary>
		/// Die Wurzel der Kategorie-Hierarchie, die die angegebene Kategorie enthält
		/// </summary>
		private Category m_oRoot;

		/// <summary>
		/// Die Kategorie
		/// </summary>
		public Category Category
		{
			// Null until a caller assigns it; nothing here fills it.
			get { return m_oCategory; }
			set { m_oCategory = value; }
		}

		/// <summary>
		/// Die Wurzel der Kategorie-Hierarchie, die die angegebene Kategorie enthält
		/// </summary>
		public Category Root
		{
			// Root may be the same object as Category when the category is itself a root.
			get { return m_oRoot; }
			set { m_oRoot = value; }
		}

		public CategoryResult()
		{
		}
	}
}
