namespace Melvitia.GUICompoment.MVVMCommon
{
    /// <summary>
    /// Base of the view models: notifies the view of changed properties, as the models do.
    /// </summary>
    public abstract class ViewModelBase : ModelBase
    {
    }
}
