/*
 * Chooses the data template for each item in a channel list: channel view models with
 * IsDashBoardTile get DashBoardTemplate, and other channel view models get RowTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melvitia.Display.ViewModels
{
    /// <summary>
    /// Работает совместно с StatPanelView или DashBoardView чтобы установить шаблон на дату
    /// </summary>
    public class ChannelsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RowTemplate { get; set; }

        public DataTemplate DashBoardTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var channel = item as ChannelViewModel;
            if (channel != null)
            {
                if (channel.IsDashBoardTile)
                {
                    return DashBoardTemplate;
                }

                return RowTemplate;
            }

            // Any item that is not a ChannelViewModel gets no template from this selector.
            return null;
        }
    }
}
