// Stand-in for Northwoods GoXam, not the real one: reading and writing model data as XML attributes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace Northwoods.GoXam.Model
{
    public static class XHelper
    {
        /// <summary>An attribute holding the value, or null when the value is the default (then nothing is written).</summary>
        public static XAttribute Attribute<T>(string name, T value, T defaultValue)
        {
            return EqualityComparer<T>.Default.Equals(value, defaultValue) ? null : new XAttribute(name, ToText(value));
        }

        /// <summary>The value of the attribute, or the default when the element does not have it.</summary>
        public static T Read<T>(string name, XElement element, T defaultValue)
        {
            XAttribute attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }

            return (T)FromText(attribute.Value, typeof(T));
        }

        /// <summary>The points of a text of space-separated coordinates, as written for a sequence of points.</summary>
        public static IEnumerable<Point> ToIEnumerableOfPoint(string text)
        {
            return (IEnumerable<Point>)FromText(text ?? string.Empty, typeof(IEnumerable<Point>));
        }

        private static string ToText(object value)
        {
            switch (value)
            {
                case bool flag:
                    return System.Xml.XmlConvert.ToString(flag);
                case IEnumerable<Point> points:
                    return string.Join(" ", points.Select(p => ToText(p.X) + " " + ToText(p.Y)));
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        private static object FromText(string text, Type type)
        {
            if (typeof(IEnumerable<Point>).IsAssignableFrom(type))
            {
                double[] numbers = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return Enumerable.Range(0, numbers.Length / 2).Select(i => new Point(numbers[2 * i], numbers[2 * i + 1])).ToList();
            }

            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
