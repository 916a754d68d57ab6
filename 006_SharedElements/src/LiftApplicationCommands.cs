/*
 * Holds six application-wide routed UI commands as static properties. Each property creates its
 * command on first read, inside a lock on a shared object, and returns the stored instance after
 * that. The MathEquation, CharMap and TrainerPreview commands carry Ctrl-key gestures and
 * LiftRefresh carries F5, so a command binding anywhere in the element tree can react to them.
 */
using System; 
using System.Windows.Input;

namespace SharedElements
{
    public class LiftApplicationCommands
    {
        /// <summary>
        /// Shared by every getter, so at most one command is created at a time.
        /// </summary>
        private static object syncRoot = new Object();
        static RoutedUICommand cmdMathEquation = null;
        static RoutedUICommand cmdLiftUndo = null;
        static RoutedUICommand cmdLiftRedo = null;
        static RoutedUICommand cmdCharMap = null;
        static RoutedUICommand cmdTrainerPreview = null;
        static RoutedUICommand cmdLiftRefresh = null;

        public static RoutedUICommand MathEquation
        {
            get
            {
                if (cmdMathEquation == null)
                {
                    lock (syncRoot)
                    {
                        // Passing this class as the owner type ties the command to it. The leading
                        // underscore in the text marks an access key when the text is shown in a
                        // menu.
                        cmdMathEquation =
                            new RoutedUICommand("_MathEquation", "MathEquation",
                            typeof(LiftApplicationCommands));
                        // The third argument is only the display string of the gesture; Ctrl+M is
                        // what actually triggers the command.
                        cmdMathEquation.InputGestures.
                          Add(new KeyGesture(Key.M, ModifierKeys.Control, "Strg+M"));


                    }
                }
                return cmdMathEquation;
            }
        }

        public static RoutedUICommand LiftUndo
        {
            get
            {
                if (cmdLiftUndo == null)
                {
                    lock (syncRoot)
                    {
                        // Undo and redo get no input gestures here, so they fire only when
                        // something invokes them directly.
                        cmdLiftUndo =
                            new RoutedUICommand("_LiftUndo", "LiftUndo",
                            typeof(LiftApplicationCommands));
                    }
                }
                return cmdLiftUndo;
            }
        }

        public static RoutedUICommand LiftRedo
        {
            get
            {
                if (cmdLiftRedo == null)
                {
                    lock (syncRoot)
                    {
                        cmdLiftRedo =
                            new RoutedUICommand("_LiftRedo", "LiftRedo",
                            typeof(LiftApplicationCommands));
                    }
                }
                return cmdLiftRedo;
            }
        }

        public static RoutedUICommand CharMap
        {
            get
            {
                if (cmdCharMap == null)
                {
                    lock (syncRoot)
                    {
                        cmdCharMap =
                            new RoutedUICommand("_CharMap", "CharMap",
                            typeof(LiftApplicationCommands));
                        cmdCharMap.InputGestures.
                          Add(new KeyGesture(Key.N, ModifierKeys.Control, "Strg+N"));


                    }
                }
                return cmdCharMap;
            }
        }



        public static RoutedUICommand TrainerPreview
        {
            get
            {
                if (cmdTrainerPreview == null)
                {
                    lock (syncRoot)
                    {
                        cmdTrainerPreview =
                            new RoutedUICommand("_TrainerPreview", "TrainerPreview",
                            typeof(LiftApplicationCommands));
                        cmdTrainerPreview.InputGestures.
                          Add(new KeyGesture(Key.L, ModifierKeys.Control, "Strg+L"));

                        
                    }
                }
                return cmdTrainerPreview;
            }
        }

        public static RoutedUICommand LiftRefresh
        {
            get
            {
                if (cmdLiftRefresh == null)
                {
                    lock (syncRoot)
                    {
                        cmdLiftRefresh =
                            new RoutedUICommand("_liftRefresh", "LiftRefresh",
                            typeof(LiftApplicationCommands));
                        // KeyGesture rejects a plain letter key without modifiers, but a function
                        // key such as F5 is allowed alone.
                        cmdLiftRefresh.InputGestures.
                          Add(new KeyGesture(Key.F5, ModifierKeys.None, "F5"));


                    }
                }
                return cmdLiftRefresh;
            }
        }
    }
}
