using System.Windows.Controls;

using Melvitia.Display.Models;
using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.Display.ViewModels
{
}
