/*
 * Keeps one set of user settings in memory and mirrors it to a registry key under
 * HKEY_CURRENT_USER, one value per public property. Each instance first takes hard-coded defaults
 * and then overwrites them with whatever values its key already holds. Save writes every public
 * property back under its own name. Both directions find the properties by reflection, so a new
 * public property is stored and read with no further code, as long as Load and Save handle its
 * type.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Reflection;
using Microsoft.Win32;
using Alvelio.Properties;

namespace Alvelio
{
	/// <summary>
	/// 設定値。AutoValue は前回使った値、Default は新しいオブジェクトの既定値。
	/// それぞれ HKEY_CURRENT_USER\(Resources.AlveLioRegKey)\AutoValue と \Default に値ごとに保存する。
	/// </summary>
	internal class ItiRegistry
	{
		/// <summary>
		/// Both shared instances are built when the class is first used, so each one reads its own
		/// subkey at that moment and not again.
		/// </summary>
		public static ItiRegistry AutoValue = new ItiRegistry("AutoValue");
		public static ItiRegistry Default = new ItiRegistry("Default");

		/// <summary>
		/// Full subkey path below HKEY_CURRENT_USER: the application key, a backslash, then the
		/// name passed in, for example AutoValue.
		/// </summary>
		private readonly string m_strKeyName;

		// 整列
		public int AlignLocation { get; set; }
		public int EqualSize { get; set; }

		// テキスト枠
		public string FontName { get; set; }
		public float FontSize { get; set; }
		public FontStyle FontStyle { get; set; }
		public Color FontColor { get; set; }
		public bool FontAutoSize { get; set; }
		public int AlignTextHorizon { get; set; }
		public int AlignTextVertical { get; set; }
		public float CharDistance { get; set; }
		public float LineSpace { get; set; }
		public bool StringVertical { get; set; }
		public bool NoWrap { get; set; }
		public bool NotPrint { get; set; }
		public bool NoBackInPrint { get; set; }
		public bool NoBackColor { get; set; }
		public int DecimalTransparent { get; set; }
		public bool InitsettingAuto { get; set; }

		// 数値の書式
		public bool Use1000 { get; set; }
		public bool HideZero { get; set; }
		public bool CheckCurrency { get; set; }
		public int Currency { get; set; }
		public int DecimalPoint { get; set; }
		public int DecimalRound { get; set; }

		// 語句
		public StringCollection WordListFavouriteA { get; set; }
		public StringCollection WordListFavouriteB { get; set; }
		public StringCollection WordListFavouriteC { get; set; }
		public StringCollection WordListFavouriteD { get; set; }
		public StringCollection WordListRecent { get; set; }

		// 図形
		public float ItiShapeAngle { get; set; }
		public Color ItiShapePenColor { get; set; }
		public Color ItiShapeBrushColor { get; set; }
		public float ItiShapeFPenWidth { get; set; }
		public bool ItiShapeIsDashLine { get; set; }
		public float ItiShapeFDash1 { get; set; }
		public float ItiShapeFDash2 { get; set; }
		public bool ItiShapeIsEdged { get; set; }
		public bool ItiShapeIsFilled { get; set; }
		public int ItiShapeNFillPattern { get; set; }
		public int ItiShapeNType { get; set; }
		public int ItiShapeLineStyleBegin { get; set; }
		public int ItiShapeLineStyleEnd { get; set; }
		public float ItiShapeSizeBeginPt { get; set; }
		public float ItiShapeSizeEndPt { get; set; }
		public int ItiShapeNumOfBorn { get; set; }
		public int ItiShapeRoundedSize { get; set; }

		// 画像
		public int PDFFileDPI { get; set; }
		public string PreviousImageObjectPath { get; set; }

		// 印刷位置調整
		public int PrintAdjustUnit { get; set; }
		public int PrevPrintAdjustUnit { get; set; }
		public bool PrintStretch { get; set; }
		public bool PrintLock { get; set; }
		public float PrintWidthRate { get; set; }
		public float PrintHeightRate { get; set; }
		public float PrintVertMove { get; set; }
		public float PrintHorizMove { get; set; }
		public float ApplyVerzMove { get; set; }
		public float ApplyHorzMove { get; set; }
		public bool ApplyPrint { get; set; }

		/// <summary>
		/// Defaults are assigned before Load runs, so any value missing from the registry, or not
		/// reached because reading failed, keeps the value set here.
		/// </summary>
		public ItiRegistry(string strKeyName)
		{
			m_strKeyName = Resources.AlveLioRegKey + "\\" + strKeyName;

			FontName = FontFamily.GenericSansSerif.Name;
			FontSize = 10.5f;
			FontStyle = FontStyle.Regular;
			FontColor = Color.Black;
			InitsettingAuto = true;
			Currency = (int)Objects.ItiCurrencySign.None;
			DecimalPoint = (int)Objects.ItiNumPoint.Auto;
			WordListFavouriteA = new StringCollection();
			WordListFavouriteB = new StringCollection();
			WordListFavouriteC = new StringCollection();
			WordListFavouriteD = new StringCollection();
			WordListRecent = new StringCollection();
			ItiShapePenColor = Color.FromArgb(77, 115, 153);
			ItiShapeBrushColor = Color.FromArgb(79, 129, 189);
			ItiShapeFPenWidth = 7f;
			ItiShapeFDash1 = ItiShapeFDash2 = 1f;
			ItiShapeIsEdged = true;
			ItiShapeNType = 1;
			ItiShapeSizeBeginPt = ItiShapeSizeEndPt = 1f;
			ItiShapeNumOfBorn = 5;
			ItiShapeRoundedSize = 20;
			PDFFileDPI = 200;
			PreviousImageObjectPath = "";
			PrintAdjustUnit = PrevPrintAdjustUnit = (int)ItiUnit.Milimeter;
			PrintWidthRate = PrintHeightRate = 1f;

			Load();
		}

		/// <summary>保存されている値を読み込む。ない値は既定のまま。</summary>
		private void Load()
		{
			// Any failure is only logged, and the loop stops at the failing property, so the
			// properties not yet read keep their defaults.
			try
			{
				// OpenSubKey opens the key read-only and returns null when the key has never been
				// written, for example before the first Save; the defaults then stand.
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_strKeyName))
				{
					if (key == null)
						return;
					foreach (PropertyInfo property in GetType().GetProperties())
					{
						object value = key.GetValue(property.Name);
						if (value == null)
							continue;
						// Types mirror Save: a StringCollection comes from a multi-string value, a
						// Color from its ARGB DWORD, a FontStyle from its flag bits, a bool from 0
						// or non-zero, and a float from text parsed with the invariant culture so
						// a decimal-comma locale reads it the same way; int and string go through
						// ChangeType.
						Type type = property.PropertyType;
						if (type == typeof(StringCollection))
						{
							StringCollection list = new StringCollection();
							list.AddRange((string[])value);
							property.SetValue(this, list, null);
						}
						else if (type == typeof(Color))
							property.SetValue(this, Color.FromArgb(Convert.ToInt32(value)), null);
						else if (type == typeof(FontStyle))
							property.SetValue(this, (FontStyle)Convert.ToInt32(value), null);
						else if (type == typeof(bool))
							property.SetValue(this, Convert.ToInt32(value) != 0, null);
						else if (type == typeof(float))
							property.SetValue(this, Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture), null);
						else
							property.SetValue(this, Convert.ChangeType(value, type), null);
					}
				}
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}

		/// <summary>すべての値を書き込む。</summary>
		public void Save()
		{
			// A failure is logged and ends the write, so properties after the failing one are not
			// stored this time.
			try
			{
				// CreateSubKey opens the key for writing and creates it, with any missing parents,
				// on the first Save.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_strKeyName))
				{
					foreach (PropertyInfo property in GetType().GetProperties())
					{
						object value = property.GetValue(this, null);
						// A Color is written as its signed ARGB integer: FromArgb(77, 115, 153)
						// has alpha 255, giving 0xFF4D7399, which is stored as -11701351 and
						// becomes the same color again in Load. A float is written with the "R"
						// format so the text reads back to the same value, e.g. 10.5f gives
						// "10.5". Other non-null values such as int and string let SetValue choose
						// DWORD or string.
						if (value is StringCollection)
						{
							string[] astrValue = new string[((StringCollection)value).Count];
							((StringCollection)value).CopyTo(astrValue, 0);
							key.SetValue(property.Name, astrValue, RegistryValueKind.MultiString);
						}
						else if (value is Color)
							key.SetValue(property.Name, ((Color)value).ToArgb(), RegistryValueKind.DWord);
						else if (value is bool || value is FontStyle)
							key.SetValue(property.Name, Convert.ToInt32(value), RegistryValueKind.DWord);
						else if (value is float)
							key.SetValue(property.Name, ((float)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture));
						else if (value != null)
							key.SetValue(property.Name, value);
					}
				}
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}
	}
}
