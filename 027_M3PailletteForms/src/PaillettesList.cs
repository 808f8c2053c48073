using System;
using System.Collections.Generic;
using System.Linq;

namespace M3PailletteForms
{
	/// <summary>
	/// Holds a list of paillettes with current index
	/// </summary>
	public class PaillettesList : List<Paillette>
	{
		/// <summary>
		/// The current paillette index. -1 = none
		/// </summary>
		private int m_CurrentIndex = -1;
		/// <summary>
		/// The current index. -1 = none
		/// </summary>
		public int CurrentIndex
		{
			get
			{
				return m_CurrentIndex;
			}
			set
			{
				m_CurrentIndex = value;
			}
		}
		/// <summary>
		/// The current paillette. Returns null if current index = -1
		/// </summary>
		public Paillette CurrentPaillette
		{
			get
			{
				// Any index other than -1 is used directly, so an out-of-range value throws here
				// instead of returning null.
				return (m_CurrentIndex == -1) ? null : this[m_CurrentIndex];
			}
		}
		/// <summary>
		/// Read only variable Count. Total number of paillette current list
		/// </summary>
		public int TotalPaillettes
		{
			get
			{
				return Count;
			}
		}
		/// <summary>
		/// Copy a paillettes list calling Copy to Paillette. Paillettes will be cloned, not referenced.
		/// </summary>
		/// <param name="paillettesList">List to copy</param>
		/// <returns></returns>
		public bool Copy(PaillettesList paillettesList)
		{
			bool result = true;
			try
			{
				// Any exception while copying returns false and can leave this list partly filled,
				// since it was cleared first.
				this.Clear();
				foreach(Paillette paillette in paillettesList)
				{
					Paillette p = new Paillette(paillette);
					this.Add(p);
				}
				// The source's current index is copied as it is, without checking it against the
				// new count.
				this.CurrentIndex = paillettesList.CurrentIndex;
			}
			catch(Exception)
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Return the passed paillette index. It does compare the paillette pointer
		/// </summary>
		/// <param name="pailletteToFind">Paillette to find equal. Not null</param>
		/// <param name="startIndex">Index from which to start to search it</param>
		/// <returns>Index found or -1 if not found</returns>
		public int FindIndex(Paillette pailletteToFind, int startIndex)
		{
			int result = -1;

			bool found = false;
			// A negative startIndex throws, and a startIndex at or past Count returns -1.
			for(int i = startIndex; i < this.Count; i++)
			{
				// Matching is by reference, not by value equality, so a cloned paillette never
				// matches its source.
				found = (this[i] == pailletteToFind);
				if(found)
				{
					result = i;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the total number of equal paillettes. They are considered equal because they lays on a same pointer
		/// </summary>
		/// <param name="pailletteToFind">The paillette to check count equal it</param>
		/// <returns>The number of equal paillettes found</returns>
		public int SamePailletteCount(Paillette pailletteToFind)
		{
			int result = 0;

			for(int i = 0; i < this.Count; i++)
			{
				// Counts the slots holding this exact instance, which can be more than one when
				// the same object has been added several times.
				bool found = (this[i] == pailletteToFind);
				if(found)
				{
					result++;
				}
			}

			return result;
		}
	}
}
