/*
 * A routed event handler whose argument is typed to a specific RoutedEventArgs subclass.
 */
using System.Windows;


namespace System.Windows
{
    public delegate void RoutedEventHandler<TArgs>( object sender, TArgs e ) where TArgs : RoutedEventArgs;
}
