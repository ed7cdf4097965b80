/*
 * Holds one value in the visibility tree and exposes it only while the item shows. Hidden items
 * read as null, hash to 0 and print as empty text, but the stored value is kept for when they show
 * again.
 */
namespace Melvitia.Reports.Data.Objects.Items
{
	public class ValueItem : BaseItem, System.IComparable
	{
		//	constants

		//	compare to
		private const string EM_COMPARE_TO_UNCOMPATIBLE =
			"CompareTo() error: Object is not a ValueItem.";

		//	storage
		private object storedValue;

		//	value
		public object Value
		{
			get
			{
				return !Visible ? null : storedValue;
			}
			set
			{
				storedValue = value;
			}
		}

		public ValueItem()
		{
		}

		//	hash code
		public override int GetHashCode()
		{
			return (Value == null) ? 0 : Value.GetHashCode();
		}

		//	text
		public override string ToString()
		{
			return (Value == null) ? string.Empty : Value.ToString();
		}

		//	compare
		public int CompareTo(object obj)
		{
			//	if is null, I'm bigger
			if (obj == null)
			{
				return 1;
			}

			ValueItem vItem = obj as ValueItem;

			//	if is ValueItem, compare my text to input's text
			if (vItem != null)
			{
                string myText = this.ToString();
                string inputText = vItem.ToString();

				// Compares by displayed text using the current culture, so hidden items sort as
				// empty strings; a null argument counts as smaller.
				return string.Compare(myText, inputText);
			}

			//	uncompatible
			throw new System.ArgumentException(EM_COMPARE_TO_UNCOMPATIBLE);
		}
	}
}
