// Stands in for the DevExpress layout serializing types: IXtraSerializable, XtraSerializablePropertyAttribute,
// LayoutAllowEventArgs, XtraSerializer, RegistryXtraSerializer and SerializationHelper.
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using DevExpress.Utils.Serializing.Helpers;
using Microsoft.Win32;

namespace DevExpress.Utils.Serializing {
	public interface IXtraSerializable {
		void OnStartDeserializing(LayoutAllowEventArgs e);
		void OnEndDeserializing(string restoredVersion);
		void OnStartSerializing();
		void OnEndSerializing();
	}

	/// <summary>
	/// This stub attribute takes no arguments and is only checked for presence, while the library's
	/// attribute also carries serialization options such as visibility.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XtraSerializablePropertyAttribute : Attribute {
	}

	public class LayoutAllowEventArgs : EventArgs {
	}

	public abstract class XtraSerializer {
		public abstract void SerializeObject(object obj, string path, string name);
		public abstract void DeserializeObject(object obj, string path, string name);

		/// <summary>The public properties marked [XtraSerializableProperty].</summary>
		protected static PropertyInfo[] Properties(object obj) {
			return Array.FindAll(obj.GetType().GetProperties(), p => p.IsDefined(typeof(XtraSerializablePropertyAttribute), true));
		}
	}

	/// <summary>Keeps the object's marked properties as one string value, named name, under the current user's key path.</summary>
	public class RegistryXtraSerializer : XtraSerializer {
		public override void SerializeObject(object obj, string path, string name) {
			IXtraSerializable x = obj as IXtraSerializable;
			if (x != null)
				x.OnStartSerializing();
			PropertyInfo[] props = Properties(obj);
			string[,] values = new string[props.Length, 2];
			for (int i = 0; i < props.Length; i++) {
				values[i, 0] = props[i].Name;
				values[i, 1] = TypeDescriptor.GetConverter(props[i].PropertyType).ConvertToInvariantString(props[i].GetValue(obj, null));
			}
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path.TrimEnd('\\')))
				key.SetValue(name, SerializationHelper.BuildString(values));
			if (x != null)
				x.OnEndSerializing();
		}
		public override void DeserializeObject(object obj, string path, string name) {
			string s;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path.TrimEnd('\\')))
				s = key == null ? null : key.GetValue(name) as string;
			if (s == null)
				return;
			IXtraSerializable x = obj as IXtraSerializable;
			if (x != null)
				x.OnStartDeserializing(new LayoutAllowEventArgs());
			Hashtable values = SerializationHelper.ParseString(s);
			foreach (PropertyInfo p in Properties(obj))
				if (values.ContainsKey(p.Name))
					p.SetValue(obj, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString((string)values[p.Name]), null);
			if (x != null)
				x.OnEndDeserializing("");
		}
	}
}

namespace DevExpress.Utils.Serializing.Helpers {
	/// <summary>
	/// Name-value items written as "name=value;" one after another, so built strings can be joined; a backslash
	/// escapes '\', '=' and ';' inside names and values, so values may hold commas or whole built strings.
	/// </summary>
	public static class SerializationHelper {
		public static string BuildStringItem(string name, string value) {
			return Escape(name) + "=" + Escape(value) + ";";
		}
		public static string BuildString(string[,] items) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < items.GetLength(0); i++)
				sb.Append(BuildStringItem(items[i, 0], items[i, 1]));
			return sb.ToString();
		}
		public static Hashtable ParseString(string s) {
			Hashtable items = new Hashtable();
			StringBuilder part = new StringBuilder();
			string name = null;
			for (int i = 0; i < (s ?? "").Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
					part.Append(s[++i]);
				else if (c == '=' && name == null) {
					name = part.ToString();
					part.Length = 0;
				} else if (c == ';') {
					if (name != null)
						items[name] = part.ToString();
					name = null;
					part.Length = 0;
				} else
					part.Append(c);
			}
			return items;
		}
		static string Escape(string s) {
			return (s ?? "").Replace("\\", "\\\\").Replace("=", "\\=").Replace(";", "\\;");
		}
	}
}
