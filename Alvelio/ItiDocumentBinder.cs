/*
 * Restricts which types the document deserializer may create. BindToType resolves every type name
 * it meets in the stream and returns the type only when IsDocumentType accepts it. Any other name
 * throws SerializationException, which stops reading the file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alvelio
{
	/// <summary>
	/// 文書ファイル（.tp4）を読むときの型の制限。文書が持つ型（このプログラムと表の型、列挙型、
	/// 以下の描画とコレクションの型）だけを作り、それ以外の型が入ったファイルは読まない。
	/// </summary>
	internal class ItiDocumentBinder : SerializationBinder
	{
		private static readonly HashSet<string> s_setTypes = new HashSet<string> {
			"System.Drawing.Bitmap", "System.Drawing.Color", "System.Drawing.Point", "System.Drawing.PointF",
			"System.Drawing.Size", "System.Drawing.SizeF", "System.Drawing.Rectangle", "System.Drawing.RectangleF",
			"System.Drawing.Printing.PaperSize", "System.Windows.Forms.Padding",
			"System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2",
			"System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.GenericEqualityComparer`1",
			"System.Collections.Generic.EnumEqualityComparer`1", "System.Collections.Generic.ObjectEqualityComparer`1" };

		public override Type BindToType(string assemblyName, string typeName)
		{
			// A name that cannot be resolved gives null, and null is rejected the same way as a
			// type that is not allowed.
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsDocumentType(type))
				throw new SerializationException("Type '" + typeName + "' is not a type of documents.");
			return type;
		}

		private static bool IsDocumentType(Type type)
		{
			// Arrays are judged by their element type. Generic types are judged by every type
			// argument, recursively, and then by their open definition. For example, List<ItiRect>
			// passes only because ItiRect is in this assembly and List`1 is in the set.
			if (type.IsArray)
				return IsDocumentType(type.GetElementType());
			if (type.IsGenericType)
			{
				foreach (Type typeArg in type.GetGenericArguments())
					if (!IsDocumentType(typeArg))
						return false;
				type = type.GetGenericTypeDefinition();
			}
			// Whole assemblies are accepted here: every type in this program's assembly and every
			// type in the spreadsheet library's assembly.
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
				|| type.Assembly == typeof(ItiDocumentBinder).Assembly || type.Assembly == typeof(FarPoint.Win.Spread.SheetView).Assembly
				|| s_setTypes.Contains(type.FullName);
		}
	}
}
