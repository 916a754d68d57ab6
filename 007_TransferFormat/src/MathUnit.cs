using System;
using System.Xml;
using System.Xml.Serialization;

namespace TransferFormat
{
   [Serializable]
   public class MathUnit
   {
      string m_strUnitString;
      Double m_dConversionFactor;

      [XmlElement(Order = 1)]
      /// <summary>
      /// Returns the unit as string
      /// e.g. "mm2"
      /// </summary>
      public string UnitString
      {
         get
         {
            return m_strUnitString;
         }
         set
         {
            m_strUnitString = value;
         }
      }

      [XmlElement(Order = 2)]
      /// <summary>
      /// Returns the conversion factor (if exists) this unit has to the standard systems unit
      /// e.g. 1 for a cm, 100 for a cm2, 1435 for a fathom2 (m2)
      /// </summary>
      public Double ConversionFactor
      {
         get
         {
            return m_dConversionFactor;
         }
         set
         {
            m_dConversionFactor = value;
         }
      }

      /// <summary>
      /// Unit strings are compared ignoring case with the invariant culture, so "MM2" equals "mm2".
      /// </summary>
      public override bool Equals(object obj)
      {
         MathUnit oOtherUnit = obj as MathUnit;
         if (oOtherUnit == null)
         {
            return false;
         }
         return String.Equals(UnitString, oOtherUnit.UnitString, StringComparison.InvariantCultureIgnoreCase);
      }

      public override int GetHashCode()
      {
         return StringComparer.InvariantCultureIgnoreCase.GetHashCode(UnitString);
      }

      internal MathUnit Copy()
      {
         MathUnit oCopy = new MathUnit();
         oCopy.m_strUnitString = m_strUnitString;
         oCopy.m_dConversionFactor = m_dConversionFactor;
         return oCopy;
      }

      /// <summary>
      /// Takes over the other unit's values, and assigns a property only where the value differs.
      /// </summary>
      internal void Merge(MathUnit oMergeobject)
      {
         if (oMergeobject.m_dConversionFactor != m_dConversionFactor)
         {
            ConversionFactor = oMergeobject.m_dConversionFactor;
         }
         if (oMergeobject.m_strUnitString != m_strUnitString)
         {
            UnitString = oMergeobject.m_strUnitString;
         }
      }
   }
}
