/*
 * Observable collection of TreeData items that raises change notifications when items are added or
 * removed.
 */
using System.Data.Objects;
using System.Collections.ObjectModel;

using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Util
{
    public class TreeDataChildren : ObservableCollection<TreeData>
    {
    }
}
