/*
 * Holds the report data as a flat list of sections in insertion order, each with a parent id, a
 * nesting level and its own rows. SectionItems checks ids as they arrive, so section ids are
 * unique and non-empty and every child points at a section added earlier. Each row is a DataItem
 * that tells label-only lines apart from label/value pairs.
 */
using System;
using System.Collections.Generic;

namespace Melvitia.Reports.ReportConfig.Data.Objects.Items
{
	public class DataItem
	{
		private object label;
		private object value;

		/// <summary>
		/// Example: label "Total" with value null gives LabelOnly "Total" and Label null; with
		/// value 12 it gives LabelOnly null and Label "Total".
		/// </summary>
		public object LabelOnly
		{
			get
			{
				if (value != null)
				{
					return null;
				}
				return label;
			}
		}

		public object Label
		{
			get
			{
				if (value != null)
				{
					return label;
				}
				return null;
			}
		}

		public object Value
		{
			get
			{
				return value;
			}
		}

		public DataItem(object label, object value)
		{
			this.label = label;
			this.value = value;
		}
	}

	public class SectionItem
	{
		public string ParentId
		{
			get;
			private set;
		}

		public string Id
		{
			get;
			private set;
		}

		public object Title
		{
			get;
			private set;
		}

		public int Level
		{
			get;
			private set;
		}

		/// <summary>
		/// Stays null until the first row is added, so a section without rows exposes null, not an
		/// empty list.
		/// </summary>
		public List<DataItem> Data
		{
			get;
			private set;
		}

		public SectionItem(string parentId, string id, object title, int level)
		{
			ParentId = parentId;
			Id = id;
			Title = title;
			Level = level;
		}

		public void AddNewData(object label, object value)
		{
			if (Data == null)
			{
				Data = new List<DataItem>();
			}

			Data.Add(new DataItem(label, value));
		}
	}

	public class SectionItems
	{
		private const string EM_ID_NULL = "identifier must not be null.";
		private const string EM_ID_EMPTY = "identifier must not be empty.";
		private const string EM_ID_USED = "identifier is already used.";
		private const string EM_SECT_NOT_FOUND = "section not found.";

		/// <summary>
		/// Uses the default ordinal comparer, so "A" and "a" are different ids.
		/// </summary>
		private HashSet<string> usedIds;

		private static string GetAddSectError(string message)
		{
			return string.Format("AddNewSection() error: {0}", message);
		}

		private static string GetAddDataError(string message)
		{
			return string.Format("AddNewData() error: {0}", message);
		}

		public List<SectionItem> Sections
		{
			get;
			private set;
		}

		public SectionItems()
		{
			usedIds = new HashSet<string>();
			Sections = new List<SectionItem>();
		}

		public void Clear()
		{
			usedIds.Clear();
			Sections.Clear();
		}

		public void AddNewSection(string parentId, string id, object title)
		{
			//	check id
			if (id == null)
			{
				// All checks run before any change, and the id is recorded only after the section
				// is stored, so a failed call changes nothing.
				throw new ArgumentException(GetAddSectError(EM_ID_NULL));
			}

			if (id.Length <= 0)
			{
				throw new ArgumentException(GetAddSectError(EM_ID_EMPTY));
			}

			if (usedIds.Contains(id))
			{
				throw new ArgumentException(GetAddSectError(EM_ID_USED));
			}

			//	build section item
			if (parentId == null)
			{
				//	root
				Sections.Add(new SectionItem(null, id, title, 1));
			}
			else
			{
				//	find parent
				int i = Sections.FindIndex(x => x.Id == parentId);

				// A parent id that matches no section is rejected; an empty string never matches,
				// because empty ids are never stored.
				if (i < 0)
				{
					throw new ArgumentException(GetAddSectError(EM_SECT_NOT_FOUND));
				}

				// A child sits one level below its parent: a root is 1, its child 2, a grandchild
				// 3.
				int level = Sections[i].Level + 1;

				//	item
				Sections.Add(new SectionItem(parentId, id, title, level));
			}

			//	store used id
			usedIds.Add(id);
		}

		public void AddNewSection(string id, object title)
		{
			//	root
			AddNewSection(null, id, title);
		}

		public void AddNewData(string id, object label, object value)
		{
			//	check id
			if (id == null)
			{
				throw new ArgumentException(GetAddDataError(EM_ID_NULL));
			}

			if (id.Length <= 0)
			{
				throw new ArgumentException(GetAddDataError(EM_ID_EMPTY));
			}

			//	find id's section
			int i = Sections.FindIndex(x => x.Id == id);

			// Rows can be added to any existing section at any time; the id names the section, not
			// the row.
			if (i < 0)
			{
				throw new ArgumentException(GetAddDataError(EM_SECT_NOT_FOUND));
			}

			//	add new data to section
			Sections[i].AddNewData(label, value);
		}

		public void AddNewData(string id, object label)
		{
			AddNewData(id, label, null);
		}
	}
}
