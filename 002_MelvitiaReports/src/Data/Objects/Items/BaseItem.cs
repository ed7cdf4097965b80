/*
 * Implements a tree node whose shown visibility is worked out rather than stored. Each node keeps
 * its own visible and enabled flags, and any change walks the whole tree again from the root to
 * recompute every node. A leaf shows when both of its flags are set. An inner node shows only if
 * both of its flags are set and at least one child shows. So hiding or disabling a node hides its
 * subtree, and a group whose children are all hidden disappears too.
 */
using System;
using System.Collections.Generic;

namespace Melvitia.Reports.Data.Objects.Items
{
	//	base node
	public class BaseItem
	{
		private const string EM_ADD_WITH_PARENT = "AddChild() error: Data object has already got a parent.";

		//	real visible
		private bool realVisible;

		//	claim visible
		private bool storedVisible;

		//	claim enabled
		private bool storedEnabled;

		//	parent
		protected BaseItem Parent;

		//	children
		protected List<BaseItem> Children;

		//	reset real visibles in node and its sub-tree
		private static void ResetRealVisibles(BaseItem node)
		{
			//	visit leaves, reset real visible to false
			if (node.Children != null)
			{
				for (int i = 0; i < node.Children.Count; i++)
				{
					ResetRealVisibles(node.Children[i]);
				}
			}

			node.realVisible = false;
		}

		//	update real visibles from bottom to top
		private static void UpdateRealVisibles(BaseItem node)
		{
			//	update subtree
			int childCount = node.Children == null ? 0 : node.Children.Count;

			if (childCount > 0)
			{
				// Example: in a group with two leaves where one is disabled, the other leaf shows,
				// so record is true; disabling both hides the group.
				bool record = false;

				for (int i = 0; i < node.Children.Count; i++)
				{
					BaseItem child = node.Children[i];

					if (child.storedVisible && child.storedEnabled)
					{
						//	child is visible and enabled, so update its visibles
						UpdateRealVisibles(child);

						//	and then record its visible
						record |= child.realVisible;
					}
					else
					{
						//	don't dig in, just reset visibles
						ResetRealVisibles(child);
					}
				}

				//	rearrange visible by self claim
				record &= node.storedVisible && node.storedEnabled;

				//	determine real visible
				node.realVisible = record;
			}
			else
			{
				//	leaf, real visible = claim visible (not enough for recursive claim visible)
				node.realVisible = node.storedVisible && node.storedEnabled;
			}
		}

		//	from child node, find root node
		private BaseItem FindRootNode()
		{
			BaseItem ancestor;

			// Follows Parent links upward; a node that has not been added anywhere is its own
			// root.
			for (ancestor = this; ancestor.Parent != null; ancestor = ancestor.Parent) ;

			return ancestor;
		}

		//	update real visible of current node
		private void UpdateRealVisibles()
		{
			BaseItem root = FindRootNode();

			//	a hidden or disabled root hides its sub-tree, as any other node does
			if (root.storedVisible && root.storedEnabled)
			{
				UpdateRealVisibles(root);
			}
			else
			{
				ResetRealVisibles(root);
			}
		}

		//	visible
		public bool Visible
		{
			get
			{
				//	determined by real visibility
				return realVisible;
			}
			set
			{
				//	claim visible with current visibility
				if (storedVisible != value)
				{
					storedVisible = value;
					this.UpdateRealVisibles();
				}
			}
		}

		//	tag
		public int Tag
		{
			get;
			set;
		}

		/// <summary>
		/// storedVisible starts false, so the setter runs, but the node only shows once Enable sets
		/// storedEnabled; a new node therefore reads as visible.
		/// </summary>
		public BaseItem()
		{
			//	visible by default
			Visible = true;

			//	enable this
			Enable();
		}

		//	enable this item
		public void Enable()
		{
			storedEnabled = true;
			this.UpdateRealVisibles();
		}

		//	disable this item
		public void Disable()
		{
			storedEnabled = false;
			this.UpdateRealVisibles();
		}

		//	add child
		public virtual void AddChild(BaseItem child)
		{
			//	if input child is not appended to another node
			if (child.Parent == null)
			{
				//	lazy lazy~
				if (Children == null)
				{
					// The list is created with the first child, so leaves keep Children null,
					// which the walks above treat as a leaf.
					Children = new List<BaseItem>();
				}

				//	add child to list
				Children.Add(child);

				//	register this as parent
				child.Parent = this;

				//	then we need to update visibles, else won't...
				this.UpdateRealVisibles();
			}
			else
			{
				//	throw an exception
				throw new ArgumentException(EM_ADD_WITH_PARENT);
			}
		}
	}
}
