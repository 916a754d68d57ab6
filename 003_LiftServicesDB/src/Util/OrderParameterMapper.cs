/*
 * Turns a sort request into an Entity SQL ORDER BY fragment over the query alias it. The column
 * mapping is chosen by the exact entity type being sorted. GetOrderStringForType builds the
 * direction suffix once and hands it to a per-type mapper. Each mapper translates known display
 * names into one or more real property paths and sends every other name through CheckedName, which
 * lets only dotted identifiers into the query text.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;

namespace LiftServicesDB.Util
{
    public class OrderParameterMapper
    {
        public static string GetOrderStringForType(OrderParameter oOrderParameter, Type oType)
        {
            // Ascending yields a single space instead of an explicit ASC, relying on Entity SQL's
            // default ascending order.
            string strDir = oOrderParameter.Direction == System.ComponentModel.ListSortDirection.Ascending ? " " : " DESC";

            // The typeof comparisons match the exact type only, so a subclass of any listed type
            // falls through to the generic branch.
            if(typeof(Exercise) == oType)
            {
                return GetOrderStringForExercises(oOrderParameter, strDir);
            }
            else if(typeof(Exercise2SeriesStructure) == oType)
            {
                return GetOrderStringForExercise2SeriesStructure(oOrderParameter, strDir);
            }
            else if (typeof(ExerciseSeverity) == oType)
            {
                return GetOrderStringForExerciseSeverity(oOrderParameter, strDir);
            }
            else if (typeof(Licence) == oType)
            {
                return GetOrderStringForLicence(oOrderParameter, strDir);
            }
            else
            {
                // Example: the name Owner.Email with descending direction gives "it.Owner.Email
                // DESC".
                return "it." + CheckedName(oOrderParameter.Name) + strDir;
            }

        }

        /// <summary>
        /// Accepts names made of letters, digits and underscores that do not start with a digit,
        /// optionally joined by dots, such as Exercise.Name. Any other name, for example one
        /// containing spaces or brackets, throws ArgumentException. A null or empty name skips the
        /// check and is returned unchanged, leaving the fragment as "it." plus the direction.
        /// </summary>
        static string CheckedName(string strName)
        {
            if (!string.IsNullOrEmpty(strName) && !Regex.IsMatch(strName, @"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)*$"))
                throw new ArgumentException("Invalid order parameter name.", "oOrderParameter");
            return strName;
        }

        static string GetOrderStringForExerciseSeverity(OrderParameter oOrderParameter, string strDir)
        {
            StringBuilder oBuilder = new StringBuilder();

            // Known names are display properties that map to paths through the related Exercise or
            // HomeArea. Any other name is treated as a path on the severity row itself.
            switch(oOrderParameter.Name)
            {
                case "ExerciseName":
                    oBuilder.Append("it.Exercise.Name" + strDir);
                    break;

                case "ExerciseDescription":
                    oBuilder.Append("it.Exercise.Description" + strDir);
                    break;

                case "EditedDate":
                    oBuilder.Append("it.Exercise.EditedDate" + strDir);
                    break;

                // Sorts by Corrupted first, so rows with the same Corrupted value group together
                // before the status order applies. The direction applies to both columns.
                case "ExerciseStatusToEnum":
                    
                    oBuilder.Append("it.Exercise.Corrupted" + strDir + ", ");
                    oBuilder.Append("it.Exercise.Status" + strDir);

                    break;

                case "ExerciseAuthor":

                    // Author sorting uses first name, then last name, each with the same
                    // direction.
                    oBuilder.Append("it.Exercise.CreatedByAuthor.FirstName" + strDir + ", ");
                    oBuilder.Append("it.Exercise.CreatedByAuthor.LastName" + strDir);

                    break;
                case "HomeAreaName":
                    oBuilder.Append("it.HomeArea.Name" + strDir);
                    break;
                default:
                    oBuilder.Append("it.");
                    oBuilder.Append(CheckedName(oOrderParameter.Name));
                    oBuilder.Append(strDir);
                    break;
            }       

            return oBuilder.ToString();
        }

        static string GetOrderStringForExercise2SeriesStructure(OrderParameter oOrderParameter, string strDir)
        {
            StringBuilder oBuilder = new StringBuilder();

            // These mappings mirror those for ExerciseSeverity, plus ExerciseId and
            // SeriesStructurePath.
            switch (oOrderParameter.Name)
            {
                case "ExerciseId":
                    oBuilder.Append("it.Exercise.Id" + strDir);
                    break;
                
                case "ExerciseName":
                    oBuilder.Append("it.Exercise.Name" + strDir);
                    break;

                case "ExerciseDescription":
                    oBuilder.Append("it.Exercise.Description" + strDir);
                    break;

                case "EditedDate":
                    oBuilder.Append("it.Exercise.EditedDate" + strDir);
                    break;

                // The parent's title, then the node's, as SeriesStructure.GetPath shows them.
                case "SeriesStructurePath":

                    oBuilder.Append("it.SeriesStructure.Parent.Title" + strDir + ", ");
                    oBuilder.Append("it.SeriesStructure.Title" + strDir);

                    break;

                case "ExerciseStatusToEnum":

                    oBuilder.Append("it.Exercise.Corrupted" + strDir + ", ");
                    oBuilder.Append("it.Exercise.Status" + strDir);

                    break;

                case "ExerciseAuthor":

                    oBuilder.Append("it.Exercise.CreatedByAuthor.FirstName" + strDir + ", ");
                    oBuilder.Append("it.Exercise.CreatedByAuthor.LastName" + strDir);

                    break;
                case "HomeAreaName":
                    oBuilder.Append("it.HomeArea.Name" + strDir);
                    break;
                default:
                    oBuilder.Append("it.");
                    oBuilder.Append(CheckedName(oOrderParameter.Name));
                    oBuilder.Append(strDir);
                    break;
            }

            return oBuilder.ToString();
        }

        public static string GetOrderStringForExercises(OrderParameter oOrderParameter, string strDir)
        {
            StringBuilder oBuilder = new StringBuilder();

            switch(oOrderParameter.Name)
            {

                case "CurrentLicencePacketSeverity":
                    // ANYELEMENT takes one element from the severity collection, or null when it
                    // is empty, so each exercise is sorted by a single severity value.
                    oBuilder.Append("(ANYELEMENT(it.ExerciseSeverityCollection)).Severity" + strDir);
                    break;

                case "CreatedByAuthorFriendlyName":

                    oBuilder.Append("it.CreatedByAuthor.FirstName" + strDir + ", ");
                    oBuilder.Append("it.CreatedByAuthor.LastName" + strDir);

                    break;

                case "CategoryPath":

                    // Sorts by the three category level names and then the category's own name, in
                    // that order, each with the same direction.
                    oBuilder.Append("it.CategoryLevel1.Name" + strDir + ", ");
                    oBuilder.Append("it.CategoryLevel2.Name" + strDir + ", ");
                    oBuilder.Append("it.CategoryLevel3.Name" + strDir + ", ");
                    oBuilder.Append("it.Category.Name" + strDir);

                    break;

                case "StatusToEnum":
                    
                    // As with ExerciseStatusToEnum, Corrupted comes before Status, but here on the
                    // exercise row directly.
                    oBuilder.Append("it.Corrupted" + strDir + ", ");
                    oBuilder.Append("it.Status" + strDir);
                    
                    break;

                default:
                    oBuilder.Append("it.");
                    oBuilder.Append(CheckedName(oOrderParameter.Name));
                    oBuilder.Append(strDir);
                    break;
            }


            return oBuilder.ToString();
        }

        public static string GetOrderStringForLicence(OrderParameter oOrderParameter, string strDir)
        {
            StringBuilder oBuilder = new StringBuilder();

            switch (oOrderParameter.Name)
            {
                case "OrderNumberCode":
                    oBuilder.Append("it.OrderNumber.Code" + strDir);
                    break;

                case "ConsumerNumber":
                    // Sorting by length first gives a numeric-like order for digit strings. "9"
                    // (length 1) comes before "10" (length 2), whereas plain text order would put
                    // "10" first. With DESC, longer numbers come first.
                    oBuilder.Append("LENGTH(it.ConsumerInfo.Number)" + strDir + ", ");
                    oBuilder.Append("it.ConsumerInfo.Number" + strDir);
                    break;

                case "OwnerSortMember":
                    // Owner rows sort by Firstname, then Lastname, with Email as the final
                    // tie-breaker.
                    oBuilder.Append("it.Owner.Firstname" + strDir + ", ");
                    oBuilder.Append("it.Owner.Lastname" + strDir + ", ");
                    oBuilder.Append("it.Owner.Email" + strDir);
                    break;

                case "ConsumerInfoSortMember":
                    oBuilder.Append("it.ConsumerInfo.Firstname" + strDir + ", ");
                    oBuilder.Append("it.ConsumerInfo.Lastname" + strDir + ", ");
                    oBuilder.Append("it.ConsumerInfo.Email" + strDir);
                    break;

                default:
                    oBuilder.Append("it.");
                    oBuilder.Append(CheckedName(oOrderParameter.Name));
                    oBuilder.Append(strDir);
                    break;
            }

            return oBuilder.ToString();
        }
    }
}
