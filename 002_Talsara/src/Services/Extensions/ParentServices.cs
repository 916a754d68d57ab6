using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text;

namespace Talsara.Services.Extensions
{
    /// <summary>
    /// Tree walks that mix visual and logical parents so content elements such as Hyperlink can
    /// also be climbed.
    /// </summary>
    public static class ParentServices
    {
        /// <summary>
        /// Diese ExtensionMethode ermittelt nach oben den geforderte Parent-Typ eines Kinds-Controls.
        /// </summary>
        /// <param name="oChild">Das Kind welches betrachtet werden soll</param>
        /// <param name="oNeededParentType">Der erwartete Parent (Typ)</param>
        /// <returns>Dependency object bzw. Parent. NULL falls es kein Parent gibt der dem Typ entspricht</returns>
        public static DependencyObject GetParent(this DependencyObject oChild, Type oNeededParentType)
        {      
            DependencyObject oParent = oChild;
            DependencyObject oNextParent;

            var bInterface = false;
            do
            {
                bInterface = false;

                /// Parent filtern dies ist notwendig da es unterschiedliche Abstammungen gibt (TextElement erbt nicht von Visual)
                if (oParent is Visual)
                    oNextParent = VisualTreeHelper.GetParent(oParent);
                else if (oParent is TextElement)
                    oNextParent = (oParent as TextElement).Parent;
                else if (oParent is FlowDocument)
                    oNextParent = (oParent as FlowDocument).Parent;
                else
                    oNextParent = null;

                // Wenn "UIElement" nicht mehr geht, dann möglicherweise FrameworkElement. Bsp.-> Hyperlink - Parent ist "Span" weil der "Hyperlink" angeklatscht wird
                if (oNextParent == null && oParent is FrameworkElement)
                {
                    oNextParent = (oParent as FrameworkElement).Parent;
                }

                oParent = oNextParent;

                if (oParent != null && oNeededParentType.IsInterface)
                {
                    // Interfaces are looked up by full name, then compared by identity to reject a
                    // same-named interface from elsewhere.
                    var oParentInterface = oParent.GetType().GetInterface(oNeededParentType.ToString());
                    if (oParentInterface != null && oParentInterface.Equals(oNeededParentType))
                    {
                        bInterface = true;
                    }
                }
            }
            while ((oParent != null) && !oParent.GetType().Equals(oNeededParentType) && !bInterface && !oParent.GetType().IsSubclassOf(oNeededParentType));
            return oParent;
        }

        /// <summary>
        /// Diese ExtensionMethode ermittelt nach oben den Abstand zum geforderten Parent-Typ eines Kinds-Controls.
        /// </summary>
        /// <param name="oChild">Das Kind welches betrachtet werden soll</param>
        /// <param name="oNeededParentType">Der erwartete Parent (Typ)</param>
        /// <returns>Abstand zum Parent. -1 falls es kein Parent gibt der dem Typ entspricht</returns>
        public static int GetParentDistance(this DependencyObject oChild, Type oNeededParentType)
        {
            DependencyObject oParent = oChild;
            DependencyObject oNextParent;

            var bInterface = false;
            var iIndex = 0;
            do
            {
                bInterface = false;

                /// Parent filtern dies ist notwendig da es unterschiedliche Abstammungen gibt (TextElement erbt nicht von Visual)
                if (oParent is Visual)
                    oNextParent = VisualTreeHelper.GetParent(oParent);
                else if (oParent is TextElement)
                    oNextParent = (oParent as TextElement).Parent;
                else if (oParent is FlowDocument)
                    oNextParent = (oParent as FlowDocument).Parent;
                else
                    oNextParent = null;

                // Wenn "UIElement" nicht mehr geht, dann möglicherweise FrameworkElement. Bsp.-> Hyperlink - Parent ist "Span" weil der "Hyperlink" angeklatscht wird
                if (oNextParent == null && oParent is FrameworkElement)
                {
                    oNextParent = (oParent as FrameworkElement).Parent;
                }

                oParent = oNextParent;

                if (oParent != null && oNeededParentType.IsInterface)
                {
                    var oParentInterface = oParent.GetType().GetInterface(oNeededParentType.ToString());
                    if (oParentInterface != null && oParentInterface.Equals(oNeededParentType))
                    {
                        bInterface = true;
                    }
                }

                if (oParent != null)
                {
                    iIndex++;
                }
                else
                {
                    iIndex = -1;
                }
            }
            while ((oParent != null) && !oParent.GetType().Equals(oNeededParentType) && !bInterface && !oParent.GetType().IsSubclassOf(oNeededParentType));

            return iIndex;
        }

        

        /// <summary>
        /// Funktion zur Ermittlung ob ein InputElement (Framework oder Content-Element) ein Parent eines "Child"-FrameworkElements ist.
        /// </summary>
        /// <param name="oParent">Parent-Element</param>
        /// <param name="oPossibleChild">"Child"-Element</param>
        /// <returns>tue es es "Child" ein Kind-Element des Parents ist, ansonsten false</returns>
        public static bool IsParentOf(this DependencyObject oParent, IInputElement oPossibleChild)
        {
            if (!object.ReferenceEquals(oPossibleChild, oParent))
            {
                FrameworkElement oFrameworkElement = oPossibleChild as FrameworkElement;
                FrameworkContentElement oFrameworkContentElement = oPossibleChild as FrameworkContentElement;

                /// Traversiere über alle Parent-Elemente bis die Root-Node (null) erreicht ist.
                while ((oFrameworkElement != null || oFrameworkContentElement != null) && !object.ReferenceEquals(oFrameworkElement, oParent))
                {
                    if (oFrameworkElement != null)
                    {
                        oFrameworkContentElement = oFrameworkElement.Parent as FrameworkContentElement;

                        // If there is no 'Parent' and this is a FrameworkElement, it may be a part of a ControlTemplate,
                        // where style setters set the value of element in ControlTemplate with bindings.
                        // We should take TemplatedParent in that case.
                        if (oFrameworkElement.TemplatedParent != null)
                        {
                            oFrameworkElement = oFrameworkElement.TemplatedParent as FrameworkElement;
                        }
                        else
                        {
                            oFrameworkElement = oFrameworkElement.Parent as FrameworkElement;
                        }
                    }
                    else if (oFrameworkContentElement != null)
                    {
                        // Same as above : some control set the binding of elemen in ControlTemplate to members of 'Child element'.
                        if (oFrameworkContentElement.TemplatedParent != null)
                        {
                            oFrameworkElement = oFrameworkContentElement.TemplatedParent as FrameworkElement;
                        }
                        else
                        {
                            oFrameworkElement = oFrameworkContentElement.Parent as FrameworkElement;
                        }

                        // Uses the old content element's parent, since oFrameworkElement was just
                        // reassigned above.
                        oFrameworkContentElement = oFrameworkContentElement.Parent as FrameworkContentElement;
                    }
                }
                return object.ReferenceEquals(oFrameworkElement, oParent);
            }
            return false;
        }

        /// <summary>
        /// Gibt den Parent-Pfad des aktuellen FrameworkElements bzw. ChildElements aus.
        /// </summary>
        /// <param name="oChild"></param>
        /// <returns></returns>
        public static string GetParentPath(this DependencyObject oChild)
        {
            StringBuilder oBuilder = new StringBuilder();

            int iVis = 0;

            if (!object.ReferenceEquals(oChild, null))
            {
                oBuilder.AppendLine(iVis + "\t-> " + oChild.GetType().ToString());
                iVis++;

                DependencyObject oParent = oChild;

                do
                {
                    DependencyObject oNextParent;

                    /// Parent filtern dies ist notwendig da es unterschiedliche Abstammungen gibt (TextElement erbt nicht von Visual)
                    if (oParent is Visual)
                        oNextParent = VisualTreeHelper.GetParent(oParent);
                    else if (oParent is TextElement)
                        oNextParent = (oParent as TextElement).Parent;
                    else if (oParent is FlowDocument)
                        oNextParent = (oParent as FlowDocument).Parent;
                    else
                        oNextParent = null;

                    // Wenn "UIElement" nicht mehr geht, dann möglicherweise FrameworkElement. Bsp.-> Hyperlink - Parent ist "Span" weil der "Hyperlink" angeklatscht wird
                    if (oNextParent == null && oParent is FrameworkElement)
                    {
                        oNextParent = (oParent as FrameworkElement).Parent;
                    }

                    oParent = oNextParent;

                    if (oParent != null)
                    {
                        oBuilder.Append(iVis + "\t");
                        for (int i = 0; i < iVis; i++)
                        {
                            oBuilder.Append("-");
                        }
                        oBuilder.AppendLine("-> " + oParent.GetType());
                        iVis++;
                    }
                } while (oParent != null);
            }

            return oBuilder.ToString();
        }

        /// <summary>
        /// Walks the visual tree only, starting with the element itself, and matches the exact
        /// type, not subclasses.
        /// </summary>
        public static bool IsChildOf(this DependencyObject oChild, Type oPossibleParentType)
        {
            for (var oCurrent = oChild; oCurrent != null; oCurrent = VisualTreeHelper.GetParent(oCurrent))
            {
                if (oCurrent.GetType().Equals(oPossibleParentType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Also true when the two are the same element, since the walk starts with the child
        /// itself.
        /// </summary>
        public static bool IsChildOf(this DependencyObject oChild, DependencyObject oPossibleParent)
        {
            for (var oCurrent = oChild; oCurrent != null; oCurrent = VisualTreeHelper.GetParent(oCurrent))
            {
                if (oCurrent.Equals(oPossibleParent))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A found descendant and its depth below the search root; a direct child has depth 1.
        /// </summary>
        public struct Child
        {
            public DependencyObject ChildObject { get; set; }
            public int Depth { get; set; }        
        }
        
        /// <summary>
        /// Depth-first search; with iMaxDepth 0 only direct children are checked, with 1
        /// grandchildren as well.
        /// </summary>
        public static bool TryGetChild(this DependencyObject oParent, Type oNeededChildType, int iMaxDepth, out Child oChild)
        {
            var oFoundChild = oParent.GetChild(oNeededChildType, 0, iMaxDepth);

            if (oFoundChild.HasValue)
            {
                oChild = oFoundChild.Value;
                return true;
            }

            oChild = new Child();
            return false;         
        }

        /// <summary>
        /// A match is not searched further down; its first descendant of the type is never returned
        /// in its place.
        /// </summary>
        private static Child? GetChild(this DependencyObject oParent, Type oNeededChildType, int iCurrentDepth, int iMaxDepth)
        {
            DependencyObject oChild = oParent;

            var bInterface = false;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(oParent); i++)
            {
                bInterface = false;
                oChild = VisualTreeHelper.GetChild(oParent, i);

                if (oChild != null && oNeededChildType.IsInterface)
                {
                    var oParentInterface = oChild.GetType().GetInterface(oNeededChildType.ToString());
                    if (oParentInterface != null && oParentInterface.Equals(oNeededChildType))
                    {
                        bInterface = true;
                    }
                }

                if (oChild != null && (oChild.GetType().Equals(oNeededChildType) || bInterface || oChild.GetType().IsSubclassOf(oNeededChildType)))
                {
                    return new Child() { ChildObject = oChild, Depth = iCurrentDepth + 1 };
                }
                else if (oChild != null && iCurrentDepth < iMaxDepth)
                {
                    Child? oFoundChild = oChild.GetChild(oNeededChildType, iCurrentDepth + 1, iMaxDepth);

                    if (oFoundChild.HasValue)
                    {
                        return oFoundChild;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every match up to iMaxDepth, not descending below a match, so nested matches
        /// inside a found element are left out.
        /// </summary>
        public static List<Child> GetChildren(this DependencyObject oParent, Type oNeededChildType, int iMaxDepth)
        {
            List<Child> oChildren = new List<Child>();
            oParent.GetChildren(oNeededChildType, 0, iMaxDepth, ref oChildren);
            return oChildren;
        }

        private static void GetChildren(this DependencyObject oParent, Type oNeededChildType, int iCurrentDepth, int iMaxDepth, ref List<Child> oChildren)
        {
            DependencyObject oChild;

            var bInterface = false;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(oParent); i++)
            {
                bInterface = false;
                oChild = VisualTreeHelper.GetChild(oParent, i);

                if (oChild != null && oNeededChildType.IsInterface)
                {
                    var oParentInterface = oChild.GetType().GetInterface(oNeededChildType.ToString());
                    if (oParentInterface != null && oParentInterface.Equals(oNeededChildType))
                    {
                        bInterface = true;
                    }
                }

                if (oChild != null && (oChild.GetType().Equals(oNeededChildType) || bInterface || oChild.GetType().IsSubclassOf(oNeededChildType)))
                {
                    oChildren.Add(new Child() { ChildObject = oChild, Depth = iCurrentDepth + 1 });
                }
                else if (oChild != null && iCurrentDepth < iMaxDepth)
                {
                    // A fresh list per branch keeps results in visual-tree order before they are
                    // appended.
                    List<Child> oFoundChildren = new List<Child>();

                    oChild.GetChildren(oNeededChildType, iCurrentDepth + 1, iMaxDepth, ref oFoundChildren);

                    if (oFoundChildren.Count() > 0)
                    {
                        oChildren.AddRange(oFoundChildren);
                    }
                }
            }
        }
    }
}
