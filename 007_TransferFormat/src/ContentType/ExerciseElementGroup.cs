using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;

namespace TransferFormat.ContentType
{
	/// <summary>
	/// Definiert eine Gruppe von Objekten, die beliebig pro Exercise festgelegt werden kann.
	/// </summary>
	/// <remarks>
	/// Hier werden nur die Namen der Gruppenmenbger gespeichert, um Zuweisungsprobleme, 
	/// z.B. nach der ersten Serialisierung, zu vermeiden. Deshalb müssen die Elemente in der Exercise über den
	/// Namen bereitgestellt werden.
	/// </remarks>
	[Serializable]
	public class ExerciseElementGroup : INotifyPropertyChanged, IDisposable
	{
		
	private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);  // Logger-Instanz zum Protokollieren


        /// <summary>
        /// Seeded once from the clock and shared by every instance, so two groups created in the
        /// same tick still differ by the random suffix unless the suffix also repeats.
        /// </summary>
        private static readonly Random s_oRandomizer = new Random((int)DateTime.Now.Ticks);		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public ExerciseElementGroup()
		{
			// A fresh name is given even to instances the XML serializer creates; the stored Name
			// then overwrites it on load.
			this.Name = this.GenerateUniqueName();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExerciseElementGroup"/> class.
		/// </summary>
		/// <param name="oExercise">The o exercise.</param>
		public ExerciseElementGroup(Exercise oExercise) : this()
		{
			// Not serialized, so after loading the owning exercise has to be set again before
			// Remove or GetAll are used.
			this.Exercise = oExercise;
		}

		#region Props

		private int m_iGroupNumber = 0;
		private Exercise m_Exercise = null;
		/// <summary>
		/// Holds member names rather than references, so members are looked up in the exercise by
		/// name; renaming an element breaks its membership.
		/// </summary>
		private Collection<string> m_oGroupMember = new Collection<string>();

		/// <summary>
		/// Name der Übung, an der die Daten hängen
		/// </summary>
		[XmlIgnore]
		public Exercise Exercise
		{
			get { return m_Exercise; }
			set
			{
				if (!Object.ReferenceEquals(m_Exercise, value))
				{
					m_Exercise = value;
					OnPropertyChanged("Exercise");
				}
			}
		}

		/// <summary>
		/// Name der Gruppe
		/// </summary>
		[XmlElement(Order = 1)]
		public string Name { get; set; }

		/// <summary>
		/// Namen der Gruppenmitglieder
		/// </summary>
		[XmlElement(Order = 2)]
		public Collection<string> GroupMemberNames
		{
			get { return m_oGroupMember; }
			set
			{
				if (!Object.ReferenceEquals(m_oGroupMember, value))
				{
					m_oGroupMember = value; OnPropertyChanged("GroupMemberNames");
				}
			}
		}

		/// <summary>
		/// Nummer der Gruppe
		/// </summary>
		[XmlElement(Order = 3)]
		public int GroupNumber
		{
			get { return m_iGroupNumber; }
			set { if (m_iGroupNumber != value) { m_iGroupNumber = value; OnPropertyChanged("GroupNumber"); } }
		}

		#endregion

		/// <summary>
		/// Generate a unique name.
		/// </summary>
		/// <returns></returns>
		public string GenerateUniqueName()
		{
			// Type name, clock ticks and a number from 0 to 999 in a row, e.g.
			// "ExerciseElementGroup" + 638000000000000000 + 42.
			return string.Format("{0}{1}{2}",
			                     this.GetType().Name,
			                     DateTime.Now.Ticks,
								 s_oRandomizer.Next(1000));
		}

		/// <summary>
		/// Prüft, ob Element der Gruppe zugeordnet ist.
		/// </summary>
		/// <param name="oElement"></param>
		/// <returns></returns>
		public bool Contains(IGroupable oElement)
		{
			// Compares by Name only, so two elements with the same name count as one member.
			return m_oGroupMember.Contains(oElement.Name);
		}

		/// <summary>
		/// Fügt ein Element der Gruppe hinzu.
		/// </summary>
		/// <param name="oElement"></param>
		public void Add(IGroupable oElement)
		{
			// Duplicates are not checked; the same name can be added twice.
			m_oGroupMember.Add(oElement.Name);
		}

		/// <summary>
		/// Entfernt ein Element der Gruppe.
		/// </summary>
		/// <param name="oElement"></param>
		public void Remove(IGroupable oElement)
		{
			// Removes only the first occurrence of the name.
			this.m_oGroupMember.Remove(oElement.Name);

			// An empty group deletes itself from its exercise; this needs Exercise to be set, and
			// it also runs if the name was never a member.
			if (this.m_oGroupMember.Count <= 0)
				this.Exercise.DeleteExerciseElementGroup(this);
		}

		/// <summary>
		/// Holt die der Gruppe zugeordneten Elemente aus der Exercise und gibt diese zurück.
		/// </summary>
		/// <returns></returns>
		public Collection<IGroupable> GetAll()
		{
			Collection<IGroupable> oRetObjectCollection = new Collection<IGroupable>();

			IGroupable oGroupableObj;

			foreach (string strObjectname in m_oGroupMember)
			{
				// Names with no matching element in the exercise are skipped, so the result can be
				// shorter than GroupMemberNames.
				oGroupableObj = m_Exercise.GetGroupableByName(strObjectname);
				if (!Object.ReferenceEquals(oGroupableObj, null))
					oRetObjectCollection.Add(oGroupableObj);
			}

			return oRetObjectCollection;
		}

		#region Kopieren / Mischen


		/// <summary>
		/// Erstellt eine Kopie des aktuellen Objektes.
		/// </summary>
		/// <returns></returns>
		public ExerciseElementGroup Copy()
		{
			// The copy gets a new unique name and no exercise; only the number and the member
			// names are taken over.
			ExerciseElementGroup oCopy = new ExerciseElementGroup();

			this.DoCopy(oCopy);

			return oCopy;
		}

		private void DoCopy(ExerciseElementGroup oCopy)
		{
			oCopy.m_iGroupNumber = this.GroupNumber;

			foreach (string strName in this.m_oGroupMember)
			{
				oCopy.m_oGroupMember.Add(strName);
			}
		}

		#endregion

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

		#region IDisposable Members

		// Track whether Dispose has been called.
		protected bool Disposed
		{
			get { return this.disposed; }
		}
		private bool disposed = false;

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ExerciseElementGroup()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// No resources are held; this only records that Dispose ran.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called. 
			if (!this.disposed)
			{
				// Note disposing has been done.
				disposed = true;
			}
		}

		#endregion
	}
}
