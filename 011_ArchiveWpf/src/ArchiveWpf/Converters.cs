using System;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design.Serialization;

namespace ArchiveWpf
{
	#region Converter
	static public class TConverter
	{
		/// <summary>
		/// Convert object to type T.
		/// </summary>
		public static T ChangeType<T>(object value)
		{
			// For bool the value is only unboxed, not converted, so value must already be a boxed
			// bool; a string such as "true" throws InvalidCastException.
			if (typeof(T) == typeof(bool))
				return (T)value;
			return (T)ChangeType(typeof(T), value);
		}
		/// <summary>
		/// Convert object to type t.
		/// </summary>
		public static object ChangeType(Type t, object value)
		{
			// The converter comes from TypeDescriptor, so a converter added through
			// RegisterTypeConverter for t is picked up here.
			TypeConverter tc = TypeDescriptor.GetConverter(t);
			// ConvertFrom throws NotSupportedException when the converter cannot handle value's
			// type.
			return tc.ConvertFrom(value);
		}
		/// <summary>
		/// Register TypeConverter for type T.
		/// Example: RegisterTypeConverter[MyType, MyTypeConverter]();
		/// </summary>
		public static void RegisterTypeConverter<T, TC>() where TC : TypeConverter
		{
			// The attribute is added at runtime and affects every later
			// TypeDescriptor.GetConverter call for T throughout the process.
			TypeDescriptor.AddAttributes(typeof(T), new Attribute[]{
				new TypeConverterAttribute(typeof(TC))});
		}
	}
	#endregion

	#region Converter
	static public class TConverterNullableSizeF
	{
		/// <summary>
		/// Convert object to type T.
		/// </summary>
		public static T ChangeType<T>(object value)
		{
			return (T)ChangeType(typeof(T), value);
		}
		/// <summary>
		/// Convert object to type t.
		/// </summary>
		public static object ChangeType(Type t, object value)
		{
			// This resolves to ArchiveWpf.SizeConverter, not System.Drawing.SizeConverter, because
			// the enclosing namespace wins over the using directive.
			SizeConverter tc = new SizeConverter();
			return tc.ConvertFrom(value);
		}
		/// <summary>
		/// Register TypeConverter for type T.
		/// Example: RegisterTypeConverter[MyType, MyTypeConverter]();
		/// </summary>
		public static void RegisterTypeConverter<T, TC>() where TC : TypeConverter
		{
			TypeDescriptor.AddAttributes(typeof(T), new Attribute[]{
				new TypeConverterAttribute(typeof(TC))});
		}
	}
	#endregion

	public struct NullableSizeF
	{
		public float? SizeX;
		public float? SizeY;

		public NullableSizeF(float? sizeX, float? sizeY)
		{
			this.SizeX = sizeX;
			this.SizeY = sizeY;
		}
	}

	#region Converter
	/// <summary>
	/// This converts only NullableSizeF to NullableSizeF. Other source types go to the base
	/// TypeConverter, which by default rejects them.
	/// </summary>
	public class SizeConverter : TypeConverter
	{
		// Overrides the CanConvertFrom method of TypeConverter.
		// The ITypeDescriptorContext interface provides the context for the
		// conversion. Typically, this interface is used at design time to 
		// provide information about the design-time container.
		public override bool CanConvertFrom(ITypeDescriptorContext context,
			Type sourceType)
		{
			if (sourceType == typeof(NullableSizeF))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		// Overrides the ConvertFrom method of TypeConverter.
		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value)
		{
			// It returns a new struct holding the same two nullable values, and null sides stay
			// null.
			if (value is NullableSizeF)
			{
				NullableSizeF nsf = (NullableSizeF)value;
				return new NullableSizeF(nsf.SizeX, nsf.SizeY);
			}
			return base.ConvertFrom(context, culture, value);
		}

		// Overrides the ConvertTo method of TypeConverter.
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(NullableSizeF))
			{
				// This cast throws InvalidCastException when value is not a NullableSizeF.
				NullableSizeF nsf = (NullableSizeF)value;
				return new NullableSizeF(nsf.SizeX, nsf.SizeY);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
	#endregion
}
