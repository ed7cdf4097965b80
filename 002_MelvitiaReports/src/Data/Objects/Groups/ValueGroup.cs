/*
 * Pairs a label item and a value item as two children of one group, so each can be hidden on its
 * own, and disabling the group hides both.
 */
using Melvitia.Reports.Data.Objects.Items;

namespace Melvitia.Reports.Data.Objects.Groups
{
	//	value group
	public class ValueGroup : BaseGroup<ValueItem>
	{
		//	label
		public readonly ValueItem RefLabel;

		//	value
		public readonly ValueItem RefValue;

		//	label value
		public object Label
		{
			get
			{
				return RefLabel.Value;
			}
			private set
			{
				RefLabel.Value = value;
			}
		}

		//	"real" value
		public object Value
		{
			get
			{
				return RefValue.Value;
			}
			set
			{
				RefValue.Value = value;
			}
		}

		public ValueGroup(object label)
		{
			//	label
			RefLabel = new ValueItem();
			// The label is set after its item is added, and Label reads null whenever that item is
			// hidden.
			AddChild(RefLabel);

			//	the value
			RefValue = new ValueItem();
			AddChild(RefValue);

			//	set label
			Label = label;
		}
	}
}
