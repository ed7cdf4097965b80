/*
 * Holds the graph item view models that a graph view binds to; the collection starts empty, and
 * replacing it with a different instance raises a change notification.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
  using System.Collections.ObjectModel;
  using Melvitia.GUICompoment.MVVMCommon;
  using Graphs;

  public class GraphBaseViewModel : ViewModelBase
  {
    ObservableCollection<GraphItemViewModel> graphItems;
    public ObservableCollection<GraphItemViewModel> GraphItems
    {
      get
      {
        return graphItems;
      }
      set
      {
        if (graphItems == value)
        {
          return;
        }
        graphItems = value;
        OnPropertyChanged("GraphItems");
      }
    }

    public GraphBaseViewModel()
    {
      graphItems = new ObservableCollection<GraphItemViewModel>();
    }
  }
}
