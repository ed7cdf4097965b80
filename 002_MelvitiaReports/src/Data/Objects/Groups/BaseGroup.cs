/*
 * Adds a typed Items list beside the untyped child list: AddChild accepts only children of type T
 * and records each in both lists, in the same order. A child that already has a parent throws from
 * the base call before Items changes.
 */
using System;
using System.Collections.Generic;

namespace Melvitia.Reports.Data.Objects.Groups
{
	//	base group
	public class BaseGroup<T> : Items.BaseItem where T : Items.BaseItem
	{
		//	constants

		//	add child
		private const string EM_ADD_INVALID_TYPE =
			"AddChild() error: Invalid data object type.";

		//	items
		public List<T> Items
		{
			get;
			private set;
		}

		public BaseGroup()
		{
			Items = new List<T>();
		}

		//	add child
		public override void AddChild(Items.BaseItem child)
		{
			//	check whether value is a valid item
			if (child is T)
			{
				//	execute base version to set proper parent/children relation-ship
				base.AddChild(child);

				//	and my own business
				Items.Add(child as T);
			}
			else
			{
				throw new ArgumentException(EM_ADD_INVALID_TYPE);
			}
		}
	}
}
