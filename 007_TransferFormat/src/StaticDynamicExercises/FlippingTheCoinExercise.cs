using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using TransferFormat.StaticDynamicExercises.Objects;
using TransferFormat.Tools;
using TransferFormat.LicenceExport;
namespace TransferFormat.StaticDynamicExercises
{
	/// <summary>
	/// Öffentliche Klasse für die Übung "Münzwurf".
	/// </summary>
	[Serializable]
	public class FlippingTheCoinExercise : StaticDynamicExercise
	{
		#region Fields (2)

		/// <summary>
		/// Gibt den Parametertypen an (statische oder dynamische Übung).
		/// </summary>
		private DynamicExerciseParamType m_eParamType;

        /// <summary>
        /// List with data objects of all pages.
        /// </summary>
        private List<FlippingTheCoinExercisePage> m_oPages;


		#endregion Fields
		#region Constructors (2)

		/// <summary>
		/// Public constructor.
		/// </summary>
		public FlippingTheCoinExercise()
			: this(string.Empty)
		{
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		/// <param name="strTempPath">
		/// Der Pfad zu einem physischen Verzeichnis, in das Binärinformationen aus
		/// der verwaisten Generierungsressourcensammlung geschrieben werden können, falls
		/// diese nicht mehr zugänglich ist.
		/// </param>
		public FlippingTheCoinExercise(string strTempPath)
			: base(strTempPath)
		{
		}

		#endregion Constructors
		#region Properties (2)

		/// <summary>
		/// Property to get and set the parameter type.
		/// </summary>
		[XmlElement(Order = 1)]
		public DynamicExerciseParamType ParamType
		{
			// Notifies only on a real change, unlike the setters in CheckBoxInput.
			get
			{
				return this.m_eParamType;
			}
			set
			{
				if (this.m_eParamType != value)
				{
					this.m_eParamType = value;
					
					this.OnPropertyChanged("ParamType");
				}
			}
		}

        /// <summary>
        /// Property to get and set the pages list.
        /// </summary>
        [XmlElement(Order = 2)]
        public List<FlippingTheCoinExercisePage> Pages
        {
            get
            {
                return m_oPages;
            }
            set
            {
                // Compares list references only; changing the contents of the same list raises no
                // notification.
                if (m_oPages != value)
                {
                    m_oPages = value;

                    this.OnPropertyChanged("Pages");
                }
            }
        }

		#endregion Properties
		#region Methods (5)

		/// <summary>
		/// Requests the ExerciseType descriptor for the current exercise type.
		/// </summary>
		/// <returns>ExerciseType descriptor for the current exercise type.</returns>
		public override ExerciseType GetExerciseType()
		{
			return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
		}

        /// <summary>
        /// Komprimiert die Ressourcen zu den Bildern im Element.
        /// </summary>
        /// <param name="oExerciseChain">Die Übungskette, die die Übungsmerkmale und globalen Eigenschaften definiert.</param>
        public override void CompressResources(ExerciseChain oExerciseChain)
        {
        }

		/// <summary>
		/// Creates the physical copy of the <see cref="Exercise"/>.
		/// </summary>
		/// <returns>Das physisch kopierte <see cref="Exercise"/>.</returns>
		public override Exercise Copy()
		{
			// The TempPath is passed on so the copy uses the same temporary directory.
			FlippingTheCoinExercise cpy = new FlippingTheCoinExercise(this.TempPath);
			this.DoCopy(cpy);
			return cpy;
		}

		/// <summary>
		/// Erstellt die physische Kopie von "this".
		/// </summary>
		/// <param name="oCopy">Das zu erstellende "physische" Objekt.</param>
		protected void DoCopy(FlippingTheCoinExercise oCopy)
		{
			// ParamType and Pages are copied along with the base state.
			base.DoCopy(oCopy);
			oCopy.m_eParamType = m_eParamType;
			oCopy.m_oPages = m_oPages == null ? null : new List<FlippingTheCoinExercisePage>(m_oPages);
		}

		/// <summary>
		/// Merges the current exercise with the provied exercise.
		/// </summary>
		/// <param name="oMergeobject">The exercise to merge the current exercise with.</param>
		public override void Merge(Exercise oMergeobject)
		{
			// A different exercise type gives null from the cast, and DoMerge throws
			// ArgumentNullException for it.
			this.DoMerge(oMergeobject as FlippingTheCoinExercise);
		}

		/// <summary>
		/// Merges the current exercise with the provided exercise.
		/// </summary>
		/// <param name="oMergeobject">The exercise to merge the current exercise with.</param>
		protected void DoMerge(FlippingTheCoinExercise oMergeobject)
		{
			if (oMergeobject == null)
			{
				throw new ArgumentNullException("oMergeobject");
			}
			// Only the base state is merged; ParamType and Pages are not merged here.
			base.DoMerge(oMergeobject);
		}
		#endregion Methods
	}
}
