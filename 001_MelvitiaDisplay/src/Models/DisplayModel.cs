/*
 * Holds the display-wide state that views bind to. It has three flags that raise a change
 * notification only when their value actually changes, the vision data given at construction, and
 * two separately settable temperature-unit settings objects. The constructor fills every member.
 */
using System.Windows.Threading;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.VisionDataModel;
using Melvitia.Configuration.Types;

namespace Melvitia.Display.Models
{
    public class DisplayModel : ModelBase
    {
        bool isStatePnlVisible;
        bool isCustomDisplay;

        bool isChartLegendVisible;

        public bool IsCustomDisplay
        {
            get { return isCustomDisplay; }
            set
            {
                if (isCustomDisplay == value) return;
                isCustomDisplay = value;
                OnPropertyChanged("IsCustomDisplay");
            }
        }

        public bool IsStatePnlVisible
        {
            get { return isStatePnlVisible; }
            set
            {
                if (isStatePnlVisible == value) return;
                isStatePnlVisible = value;
                OnPropertyChanged("IsStatePnlVisible");
            }
        }

        public bool IsChartLegendVisible
        {
            get { return isChartLegendVisible; }
            set
            {
                if (isChartLegendVisible == value) return;
                isChartLegendVisible = value;
                OnPropertyChanged("IsChartLegendVisible");
            }
        }

        public VisionDataModel.VisionDataModel VisionData
        {
            get; private set;
        }

        public TempUnitAndCompQuantitySettings RSloggerTempUnitAndCompQuantitySettings
        {
            get;
            set;
        }

        public TempUnitAndCompQuantitySettings UloggerTempUnitAndCompQuantitySettings
        {
            get;
            set;
        }

        public DisplayModel(VisionDataModel.VisionDataModel aVisionData, bool aIsCustomDisplay)
        {
            isStatePnlVisible = true;
            // Only IsCustomDisplay is set through its setter. The field starts false, so passing
            // false raises no notification while passing true raises one. The other two flags are
            // written straight to their fields, so they start true without notifying.
            IsCustomDisplay = aIsCustomDisplay;
            isChartLegendVisible = true;
            VisionData = aVisionData;
            RSloggerTempUnitAndCompQuantitySettings = new TempUnitAndCompQuantitySettings();
            UloggerTempUnitAndCompQuantitySettings = new TempUnitAndCompQuantitySettings();
        }
    }
}
