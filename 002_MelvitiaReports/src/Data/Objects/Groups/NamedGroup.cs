/*
 * A typed group whose display name is fixed at construction.
 */
namespace Melvitia.Reports.Data.Objects.Groups
{
	//	named group
	public class NamedGroup<T> : BaseGroup<T> where T : Items.BaseItem
	{
		//	name
		public string Name
		{
			get;
			private set;
		}

		public NamedGroup(string name)
		{
			Name = name;
		}
	}
}
