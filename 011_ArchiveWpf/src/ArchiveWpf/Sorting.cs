/*
 * Comparers that order records by last write time, by width-times-height size, by color count or
 * by stitch count, each in an ascending and a descending form. Each pair uses the same logic with
 * the signs swapped. Every comparer reads its key by reflection from the runtime type of the
 * items, so T itself need not declare the property. A nullable key with no value sorts first in
 * ascending order and last in descending order, except for size, where a missing dimension counts
 * as zero. The color and stitch comparers choose between the ArchiveWpf.MySql and
 * ArchiveWpf.SqlServer property types by testing only x.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace ArchiveWpf
{
	/// <summary>
	/// Orders items oldest first by a LastWriteTime property that is looked up by name at run time.
	/// </summary>
	public class LastWriteTimeAscendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		/// <summary>
		/// Both arguments must be non-null, and their runtime types must have a public readable
		/// property named LastWriteTime whose value casts to DateTime?, since the lookup result and
		/// the item are used without checks.
		/// </summary>
		public int Compare(T x, T y)
		{
			int cResult = 0;

			// GetProperty is called on x.GetType() rather than typeof(T), so items stored in a
			// list typed as a base type still resolve their own property.
			DateTime? xLastWriteTime = (DateTime?)(x.GetType().GetProperty("LastWriteTime").GetValue(x, null));
			DateTime? yLastWriteTime = (DateTime?)(y.GetType().GetProperty("LastWriteTime").GetValue(y, null));

			// There are four cases: if both are set the times are compared, only x set returns 1,
			// only y set returns -1, and neither set returns 0.
			if (xLastWriteTime.HasValue == true)
			{
				if (yLastWriteTime.HasValue == true)
				{
					if (xLastWriteTime.Value == yLastWriteTime.Value)
					{
						cResult = 0;
					}
					else
						if (xLastWriteTime.Value > yLastWriteTime.Value)
					{
						cResult = 1;
					}
					else
					{
						cResult = -1;
					}
				}
				else
				{
					// x has a time and y has none, so x goes after y.
					cResult = 1;
				}
			}
			else
				if (yLastWriteTime.HasValue == true)
			{
				cResult = -1;
			}
			else
			{
				cResult = 0;
			}

			return cResult;
		}

		#endregion
	}
	/// <summary>
	/// Mirror of the ascending comparer with every nonzero result negated, so the newest time comes
	/// first and items without a time go last.
	/// </summary>
	public class LastWriteTimeDescendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		public int Compare(T x, T y)
		{
			int cResult = 0;

			DateTime? xLastWriteTime = (DateTime?)(x.GetType().GetProperty("LastWriteTime").GetValue(x, null));
			DateTime? yLastWriteTime = (DateTime?)(y.GetType().GetProperty("LastWriteTime").GetValue(y, null));

			if (xLastWriteTime.HasValue == true)
			{
				if (yLastWriteTime.HasValue == true)
				{
					if (xLastWriteTime.Value == yLastWriteTime.Value)
					{
						cResult = 0;
					}
					else
						if (xLastWriteTime.Value > yLastWriteTime.Value)
					{
						cResult = -1;
					}
					else
					{
						cResult = 1;
					}
				}
				else
				{
					// x has a time and y has none, so x is placed before y.
					cResult = -1;
				}
			}
			else
				if (yLastWriteTime.HasValue == true)
			{
				cResult = 1;
			}
			else
			{
				cResult = 0;
			}

			return cResult;
		}

		#endregion
	}
	/// <summary>
	/// Orders by area, then by width, then by height, so items with equal area still get a definite
	/// order.
	/// </summary>
	public class SizeAscendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		public int Compare(T x, T y)
		{
			int cResult = 0;

			// SizeX and SizeY are read by name from each item's runtime type and are cast to
			// float?, so the items must be non-null and expose both properties.
			float? xNullableSizeX = (float?)(x.GetType().GetProperty("SizeX").GetValue(x, null));
			float? xNullableSizeY = (float?)(x.GetType().GetProperty("SizeY").GetValue(x, null));

			float? yNullableSizeX = (float?)(y.GetType().GetProperty("SizeX").GetValue(y, null));
			float? yNullableSizeY = (float?)(y.GetType().GetProperty("SizeY").GetValue(y, null));

			// A missing dimension becomes 0, so its area is 0 and it sorts with the zero-area
			// items at the start.
			float xSizeX = xNullableSizeX.HasValue ? xNullableSizeX.Value : 0;
			float xSizeY = xNullableSizeY.HasValue ? xNullableSizeY.Value : 0;

			float ySizeX = yNullableSizeX.HasValue ? yNullableSizeX.Value : 0;
			float ySizeY = yNullableSizeY.HasValue ? yNullableSizeY.Value : 0;

			// Example: x is 10 by 20 and y is 20 by 10. Both areas are 200, so the width step
			// decides: 10 < 20 gives -1, and x comes first.
			float nXarea = xSizeX * xSizeY;
			float nYarea = ySizeX * ySizeY;

			if (nXarea > nYarea)
			{
				cResult = 1;
			}
			else
				if (nXarea < nYarea)
			{
				cResult = -1;
			}
			else
					if (xSizeX > ySizeX)
			{
				// Ties on area fall through to width here, and height decides only when the width
				// also ties.
				cResult = 1;
			}
			else
						if (xSizeX < ySizeX)
			{
				cResult = -1;
			}
			else
							if (xSizeY > ySizeY)
			{
				cResult = 1;
			}
			else
								if (xSizeY < ySizeY)
			{
				cResult = -1;
			}
			else
			{
				cResult = 0;
			}

			return cResult;
		}

		#endregion
	}
	/// <summary>
	/// Uses the same three-step key as the ascending size comparer with the signs swapped, so the
	/// largest area comes first and zero-area items, including those with a missing dimension, go
	/// last.
	/// </summary>
	public class SizeDescendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		public int Compare(T x, T y)
		{
			int cResult = 0;

			float? xNullableSizeX = (float?)(x.GetType().GetProperty("SizeX").GetValue(x, null));
			float? xNullableSizeY = (float?)(x.GetType().GetProperty("SizeY").GetValue(x, null));

			float? yNullableSizeX = (float?)(y.GetType().GetProperty("SizeX").GetValue(y, null));
			float? yNullableSizeY = (float?)(y.GetType().GetProperty("SizeY").GetValue(y, null));

			float xSizeX = xNullableSizeX.HasValue ? xNullableSizeX.Value : 0;
			float xSizeY = xNullableSizeY.HasValue ? xNullableSizeY.Value : 0;

			float ySizeX = yNullableSizeX.HasValue ? yNullableSizeX.Value : 0;
			float ySizeY = yNullableSizeY.HasValue ? yNullableSizeY.Value : 0;

			float nXarea = xSizeX * xSizeY;
			float nYarea = ySizeX * ySizeY;

			if (nXarea > nYarea)
			{
				cResult = -1;
			}
			else
				if (nXarea < nYarea)
			{
				cResult = 1;
			}
			else
					if (xSizeX > ySizeX)
			{
				cResult = -1;
			}
			else
						if (xSizeX < ySizeX)
			{
				cResult = 1;
			}
			else
							if (xSizeY > ySizeY)
			{
				cResult = -1;
			}
			else
								if (xSizeY < ySizeY)
			{
				cResult = 1;
			}
			else
			{
				cResult = 0;
			}

			return cResult;
		}

		#endregion
	}
	/// <summary>
	/// Orders items by the ColorCount of their embroidery properties object, lowest first, with a
	/// null count placed before any number.
	/// </summary>
	public class ColorAscendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		public int Compare(T x, T y)
		{
			int cResult = 0;

			// Only the type of x selects the branch, so x and y must come from the same family;
			// the lookup on y expects the same property name and type as the lookup on x.
			if (x is ArchiveWpf.MySql.selrirafiles)
			{
				// The MySql record exposes its properties under the lowercase name
				// embroideryproperties, and GetProperty matches names case-sensitively, so this
				// spelling must stay as it is.
				ArchiveWpf.MySql.embroideryproperties xEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(x.GetType().GetProperty("embroideryproperties").GetValue(x, null));
				ArchiveWpf.MySql.embroideryproperties yEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(y.GetType().GetProperty("embroideryproperties").GetValue(y, null));
				// The properties object itself must be non-null, because only ColorCount is
				// checked for null.
				if (xEmbroideryProperties.ColorCount == null)
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = 0;
					}
					else
					{
						cResult = -1;
					}
				}
				else
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = 1;
					}
					else
					{
						// Both counts are set at this point, so Value is read directly; equal
						// counts return 0 and leave their relative order to the sort.
						if (xEmbroideryProperties.ColorCount.Value == yEmbroideryProperties.ColorCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.ColorCount.Value > yEmbroideryProperties.ColorCount.Value)
							{
								cResult = 1;
							}
							else
							{
								cResult = -1;
							}
					}
				}
			}
			else
			{
				// Every type other than selrirafiles is treated as a SqlServer record.
				ArchiveWpf.SqlServer.EmbroideryProperties xEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(x.GetType().GetProperty("EmbroideryProperties").GetValue(x, null));
				ArchiveWpf.SqlServer.EmbroideryProperties yEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(y.GetType().GetProperty("EmbroideryProperties").GetValue(y, null));
				// Applies the same null-first ordering as the MySql branch, using the SqlServer
				// properties type and its PascalCase property name.
				if (xEmbroideryProperties.ColorCount == null)
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = 0;
					}
					else
					{
						cResult = -1;
					}
				}
				else
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = 1;
					}
					else
					{
						if (xEmbroideryProperties.ColorCount.Value == yEmbroideryProperties.ColorCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.ColorCount.Value > yEmbroideryProperties.ColorCount.Value)
							{
								cResult = 1;
							}
							else
							{
								cResult = -1;
							}
					}
				}
			}

			return cResult;
		}

		#endregion
	}
	/// <summary>
	/// Reverses every nonzero result of the ascending color comparer, so the highest ColorCount
	/// comes first and null counts go last.
	/// </summary>
	public class ColorDescendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		public int Compare(T x, T y)
		{
			int cResult = 0;

			if (x is ArchiveWpf.MySql.selrirafiles)
			{
				ArchiveWpf.MySql.embroideryproperties xEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(x.GetType().GetProperty("embroideryproperties").GetValue(x, null));
				ArchiveWpf.MySql.embroideryproperties yEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(y.GetType().GetProperty("embroideryproperties").GetValue(y, null));
				if (xEmbroideryProperties.ColorCount == null)
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = 0;
					}
					else
					{
						// y has a count and x has none, so x goes after y.
						cResult = 1;
					}
				}
				else
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = -1;
					}
					else
					{
						if (xEmbroideryProperties.ColorCount.Value == yEmbroideryProperties.ColorCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.ColorCount.Value > yEmbroideryProperties.ColorCount.Value)
							{
								cResult = -1;
							}
							else
							{
								cResult = 1;
							}
					}
				}
			}
			else
			{
				ArchiveWpf.SqlServer.EmbroideryProperties xEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(x.GetType().GetProperty("EmbroideryProperties").GetValue(x, null));
				ArchiveWpf.SqlServer.EmbroideryProperties yEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(y.GetType().GetProperty("EmbroideryProperties").GetValue(y, null));
				if (xEmbroideryProperties.ColorCount == null)
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = 0;
					}
					else
					{
						cResult = 1;
					}
				}
				else
				{
					if (yEmbroideryProperties.ColorCount == null)
					{
						cResult = -1;
					}
					else
					{
						if (xEmbroideryProperties.ColorCount.Value == yEmbroideryProperties.ColorCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.ColorCount.Value > yEmbroideryProperties.ColorCount.Value)
							{
								cResult = -1;
							}
							else
							{
								cResult = 1;
							}
					}
				}
			}

			return cResult;
		}

		#endregion
	}
	/// <summary>
	/// Has the same structure as the ascending color comparer but is keyed on StitchCount, with the
	/// fewest stitches first and a null count before any number.
	/// </summary>
	public class StitchAscendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		public int Compare(T x, T y)
		{
			int cResult = 0;

			if (x is ArchiveWpf.MySql.selrirafiles)
			{
				ArchiveWpf.MySql.embroideryproperties xEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(x.GetType().GetProperty("embroideryproperties").GetValue(x, null));
				ArchiveWpf.MySql.embroideryproperties yEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(y.GetType().GetProperty("embroideryproperties").GetValue(y, null));
				// Example: counts of 500 and 1200 give -1 because 500 < 1200, and a null count
				// compared against 500 also gives -1.
				if (xEmbroideryProperties.StitchCount == null)
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = 0;
					}
					else
					{
						cResult = -1;
					}
				}
				else
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = 1;
					}
					else
					{
						if (xEmbroideryProperties.StitchCount.Value == yEmbroideryProperties.StitchCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.StitchCount.Value > yEmbroideryProperties.StitchCount.Value)
							{
								cResult = 1;
							}
							else
							{
								cResult = -1;
							}
					}
				}
			}
			else
			{
				ArchiveWpf.SqlServer.EmbroideryProperties xEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(x.GetType().GetProperty("EmbroideryProperties").GetValue(x, null));
				ArchiveWpf.SqlServer.EmbroideryProperties yEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(y.GetType().GetProperty("EmbroideryProperties").GetValue(y, null));
				if (xEmbroideryProperties.StitchCount == null)
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = 0;
					}
					else
					{
						cResult = -1;
					}
				}
				else
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = 1;
					}
					else
					{
						if (xEmbroideryProperties.StitchCount.Value == yEmbroideryProperties.StitchCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.StitchCount.Value > yEmbroideryProperties.StitchCount.Value)
							{
								cResult = 1;
							}
							else
							{
								cResult = -1;
							}
					}
				}
			}

			return cResult;
		}

		#endregion
	}
	/// <summary>
	/// Orders by descending StitchCount, with the largest count first and null counts last,
	/// mirroring the ascending stitch comparer.
	/// </summary>
	public class StitchDescendingComparer<T> : IComparer<T> where T : class
	{
		#region IComparer<T> Members

		public int Compare(T x, T y)
		{
			int cResult = 0;

			if (x is ArchiveWpf.MySql.selrirafiles)
			{
				ArchiveWpf.MySql.embroideryproperties xEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(x.GetType().GetProperty("embroideryproperties").GetValue(x, null));
				ArchiveWpf.MySql.embroideryproperties yEmbroideryProperties = (ArchiveWpf.MySql.embroideryproperties)(y.GetType().GetProperty("embroideryproperties").GetValue(y, null));
				if (xEmbroideryProperties.StitchCount == null)
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = 0;
					}
					else
					{
						// x has no count but y does, so x is placed after y.
						cResult = 1;
					}
				}
				else
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = -1;
					}
					else
					{
						if (xEmbroideryProperties.StitchCount.Value == yEmbroideryProperties.StitchCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.StitchCount.Value > yEmbroideryProperties.StitchCount.Value)
							{
								cResult = -1;
							}
							else
							{
								cResult = 1;
							}
					}
				}
			}
			else
			{
				// The SqlServer branch keys on StitchCount with the same reversed signs as the
				// MySql branch above.
				ArchiveWpf.SqlServer.EmbroideryProperties xEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(x.GetType().GetProperty("EmbroideryProperties").GetValue(x, null));
				ArchiveWpf.SqlServer.EmbroideryProperties yEmbroideryProperties = (ArchiveWpf.SqlServer.EmbroideryProperties)(y.GetType().GetProperty("EmbroideryProperties").GetValue(y, null));
				if (xEmbroideryProperties.StitchCount == null)
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = 0;
					}
					else
					{
						cResult = 1;
					}
				}
				else
				{
					if (yEmbroideryProperties.StitchCount == null)
					{
						cResult = -1;
					}
					else
					{
						if (xEmbroideryProperties.StitchCount.Value == yEmbroideryProperties.StitchCount.Value)
						{
							cResult = 0;
						}
						else
							if (xEmbroideryProperties.StitchCount.Value > yEmbroideryProperties.StitchCount.Value)
							{
								cResult = -1;
							}
							else
							{
								cResult = 1;
							}
					}
				}
			}

			return cResult;
		}

		#endregion
	}
}
