/*
 * A Button that carries one extra bool dependency property, IsSelected, defaulting to false, which
 * styles, templates and bindings can set or trigger on. The class itself never changes it.
 */
namespace SharedElements
{
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;

    public class ColorValueButton : Button
    {
        #region DependencyProperties

        /// <summary>
        /// The owner type resolves to ColorValueButton because the initializer runs in its type
        /// initializer. There is no change callback, so the value affects only whatever binds to
        /// it.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register( "IsSelected",
                                                                                                    typeof( bool ),
                                                                                                    MethodInfo.GetCurrentMethod().
                                                                                                               DeclaringType,
                                                                                                    new UIPropertyMetadata
                                                                                                        ( false ) );

        #endregion

        #region Properties

        public bool IsSelected
        {
            get
            {
                return ( bool ) GetValue( IsSelectedProperty );
            }
            set
            {
                SetValue( IsSelectedProperty, value );
            }
        }

        #endregion
    }
}
