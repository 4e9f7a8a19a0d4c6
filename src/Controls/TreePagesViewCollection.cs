using System;
using System.Collections;

namespace caldeLor.Controls
{
	/// <summary>
	/// The pages of a TreePages, in the order that Next and Back and the tree node Tags count them.
	/// </summary>
	public class TreePagesViewCollection : CollectionBase
	{
		public TreePagesViewCollection(TreePages owner)
		{
		}

		public WizardPage this[int index]
		{
			get
			{
				return (WizardPage)List[index];
			}
		}

		public int Add(WizardPage page)
		{
			return List.Add(page);
		}

		public int IndexOf(WizardPage page)
		{
			return List.IndexOf(page);
		}

		public bool Contains(WizardPage page)
		{
			return List.Contains(page);
		}
	}
}
