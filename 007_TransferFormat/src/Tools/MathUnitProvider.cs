/*
 * Answers unit lookups from six fixed unit tables: length, area, volume, capacity in litres,
 * weight and euro currency. GetMathUnit finds the entry for a symbol, and GetMathUnits returns the
 * other units in that symbol's table. Both scan the tables in a fixed order and stop at the first
 * table that contains the symbol, using the private extension helpers below. No symbol appears in
 * two tables, so the scan order never changes a result. Unknown symbols give null or an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TransferFormat.Tools
{
    public static class MathUnitProvider
    {

        /// <summary>
        /// ConversionFactor counts how many of the unit make one base unit of its table, the entry
        /// with factor 1: 1 m equals 1000 mm, 100 cm or 0.001 km. Entries run from the smallest
        /// unit to the largest.
        /// </summary>
        private static ReadOnlyCollection<MathUnit> m_oLinearMeasure = 
            new ReadOnlyCollection<MathUnit>(new List<MathUnit> { 
                new MathUnit(){UnitString = "mm", ConversionFactor = 1000}, 
                new MathUnit(){UnitString = "cm", ConversionFactor = 100}, 
                new MathUnit(){UnitString = "dm", ConversionFactor = 10}, 
                new MathUnit(){UnitString = "m", ConversionFactor = 1}, 
                new MathUnit(){UnitString = "km", ConversionFactor = 0.001}
            });

        /// <summary>
        /// Area factors are the squares of the length factors, e.g. 10000 cm² per m²; a and ha sit
        /// between m² and km² at 0.01 and 0.0001 per m².
        /// </summary>
        private static ReadOnlyCollection<MathUnit> m_oSquareMeasure =
            new ReadOnlyCollection<MathUnit>(new List<MathUnit> { 
                new MathUnit(){UnitString = "mm²", ConversionFactor = 1000000}, 
                new MathUnit(){UnitString = "cm²", ConversionFactor = 10000}, 
                new MathUnit(){UnitString = "dm²", ConversionFactor = 100}, 
                new MathUnit(){UnitString = "m²", ConversionFactor = 1}, 
                new MathUnit(){UnitString = "a", ConversionFactor = 0.01}, 
                new MathUnit(){UnitString = "ha", ConversionFactor = 0.0001}, 
                new MathUnit(){UnitString = "km²", ConversionFactor = 0.000001}
            });

        /// <summary>
        /// Volume factors are the cubes of the length factors, e.g. 1000000 cm³ per m³.
        /// </summary>
        private static ReadOnlyCollection<MathUnit> m_oVolume =
            new ReadOnlyCollection<MathUnit>(new List<MathUnit> { 
                new MathUnit(){UnitString = "mm³", ConversionFactor = 1000000000}, 
                new MathUnit(){UnitString = "cm³", ConversionFactor = 1000000}, 
                new MathUnit(){UnitString = "dm³", ConversionFactor = 1000}, 
                new MathUnit(){UnitString = "m³", ConversionFactor = 1}, 
                new MathUnit(){UnitString = "km³", ConversionFactor = 0.000000001}
            });

        /// <summary>
        /// The litre is the base unit here: 1000 ml or 0.01 hl per litre.
        /// </summary>
        private static ReadOnlyCollection<MathUnit> m_oLiter =
            new ReadOnlyCollection<MathUnit>(new List<MathUnit> { 
                new MathUnit(){UnitString = "ml", ConversionFactor = 1000}, 
                new MathUnit(){UnitString = "l", ConversionFactor = 1}, 
                new MathUnit(){UnitString = "hl", ConversionFactor = 0.01}
            });

        private static ReadOnlyCollection<MathUnit> m_oWeight =
            new ReadOnlyCollection<MathUnit>(new List<MathUnit> { 
                new MathUnit(){UnitString = "mg", ConversionFactor = 1000}, 
                new MathUnit(){UnitString = "g", ConversionFactor = 1}, 
                new MathUnit(){UnitString = "kg", ConversionFactor = 0.001}, 
                new MathUnit(){UnitString = "t", ConversionFactor = 0.000001}
            });

        /// <summary>
        /// The euro is the base unit: 100 Ct per €.
        /// </summary>
        private static ReadOnlyCollection<MathUnit> m_oEuroCurrency =
            new ReadOnlyCollection<MathUnit>(new List<MathUnit> { 
                new MathUnit(){UnitString = "Ct", ConversionFactor = 100}, 
                new MathUnit(){UnitString = "€", ConversionFactor = 1}
            });

        /// <summary>
        /// The result leaves out the given unit and keeps table order, so "cm" gives mm, dm, m and
        /// km. The list is new on each call, but its entries are the shared table objects. Matching
        /// is case-sensitive, so "CM" or null gives an empty collection.
        /// </summary>
        public static ReadOnlyCollection<MathUnit> GetMathUnits(string strUnit)
        {
            if (m_oLinearMeasure.ContainsUnit(strUnit))
            {
                return m_oLinearMeasure.ListWithout(strUnit);
            }
            if (m_oSquareMeasure.ContainsUnit(strUnit))
            {
                return m_oSquareMeasure.ListWithout(strUnit);
            }
            if (m_oVolume.ContainsUnit(strUnit))
            {
                return m_oVolume.ListWithout(strUnit);
            }
            if (m_oLiter.ContainsUnit(strUnit))
            {
                return m_oLiter.ListWithout(strUnit);
            }
            if (m_oWeight.ContainsUnit(strUnit))
            {
                return m_oWeight.ListWithout(strUnit);
            }
            if (m_oEuroCurrency.ContainsUnit(strUnit))
            {
                return m_oEuroCurrency.ListWithout(strUnit);
            }
            return new ReadOnlyCollection<MathUnit>(new List<MathUnit>());
        }

        /// <summary>
        /// Exact, case-sensitive comparison; null matches no entry because every UnitString in the
        /// tables is set.
        /// </summary>
        private static bool ContainsUnit(this ReadOnlyCollection<MathUnit> oCollection, string strUnit)
        {               
                foreach (MathUnit oUnit in oCollection)
                {
                    if (string.Equals(strUnit, oUnit.UnitString, StringComparison.InvariantCulture))
                    {
                        return true;
                    }
                }
                return false;
            
        }

        private static ReadOnlyCollection<MathUnit> ListWithout(this ReadOnlyCollection<MathUnit> oCollection, string strUnit)
        {
            List<MathUnit> oList = new List<MathUnit>();
            foreach(MathUnit oUnit in oCollection)
            {
                if (!string.Equals(strUnit, oUnit.UnitString, StringComparison.InvariantCulture))
                {
                    oList.Add(oUnit);
                }
            }
            return new ReadOnlyCollection<MathUnit>(oList);
        }

        /// <summary>
        /// Returns the table's own MathUnit instance, or null when the symbol is absent;
        /// GetMathUnit rules out the null case by calling ContainsUnit first.
        /// </summary>
        private static MathUnit GetFromList(this ReadOnlyCollection<MathUnit> oCollection, string strUnit)
        {
            foreach (MathUnit oUnit in oCollection)
            {
                if (string.Equals(strUnit, oUnit.UnitString, StringComparison.InvariantCulture))
                {
                    return oUnit;
                }
            }
            return null;
        }

        /// <summary>
        /// The returned object is shared with the tables, and its properties are settable, so
        /// changing it changes what later lookups return.
        /// </summary>
        public static MathUnit GetMathUnit(string strUnit)
        {
            if (m_oLinearMeasure.ContainsUnit(strUnit))
            {
                return m_oLinearMeasure.GetFromList(strUnit);
            }
            if (m_oSquareMeasure.ContainsUnit(strUnit))
            {
                return m_oSquareMeasure.GetFromList(strUnit);
            }
            if (m_oVolume.ContainsUnit(strUnit))
            {
                return m_oVolume.GetFromList(strUnit);
            }
            if (m_oLiter.ContainsUnit(strUnit))
            {
                return m_oLiter.GetFromList(strUnit);
            }
            if (m_oWeight.ContainsUnit(strUnit))
            {
                return m_oWeight.GetFromList(strUnit);
            }
            if (m_oEuroCurrency.ContainsUnit(strUnit))
            {
                return m_oEuroCurrency.GetFromList(strUnit);
            }

            return null;
        }
    }
}
