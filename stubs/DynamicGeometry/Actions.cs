// Stand-in for the DynamicGeometry library and its undo actions (GuiLabs.Utils.Actions): a
// transaction holds the actions done in it; adding a figure is one.
using System.Collections.Generic;

namespace GuiLabs.Utils.Actions
{
    public interface IAction
    {
    }

    /// <summary>
    /// A group of actions undone and redone together.
    /// </summary>
    public class Transaction
    {
        public Transaction()
        {
            AccumulatingAction = new List<IAction>();
        }

        /// <summary>
        /// The actions done in the transaction, in order.
        /// </summary>
        public List<IAction> AccumulatingAction { get; private set; }
    }
}

namespace DynamicGeometry
{
    using GuiLabs.Utils.Actions;

    /// <summary>
    /// The action of adding a figure to a drawing.
    /// </summary>
    public class AddFigureAction : IAction
    {
        public AddFigureAction(IFigure oFigure)
        {
            Figure = oFigure;
        }

        public IFigure Figure { get; private set; }
    }
}
