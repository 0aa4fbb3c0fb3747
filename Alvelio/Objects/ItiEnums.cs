namespace Alvelio.Objects
{
	/// <summary>図形の種類（ItiOpenItiImage のコード順）</summary>
	public enum ItiKindShape { none, line, rectangle, ellipse, roundedrectangle, star, diamond, heart, check1, check2, check3 }

	/// <summary>
	/// 조절점 번호 + 1 の順（ItiDrawObject.IsMouseOnHandle）：左上、上、右上、右、右下、下、左下、左、回転
	/// </summary>
	public enum ItiEnumResize { none, resizeLeftTop, resizeTop, resizeRightTop, resizeRight, resizeRightBottom, resizeBottom, resizeLeftBottom, resizeLeft, resizeRotate }

	/// <summary>テキストの入力方法：手入力、表のフィールド、計算式、日付</summary>
	public enum ItiRectTextMode { Text, Field, Formula, Date }

	/// <summary>配置（コンボボックスの順）：左/上詰め、中央揃え、右/下詰め、均等割り付け</summary>
	public enum ItiTextAlignment { Near, Center, Far, Justify }

	/// <summary>小数点以下の桁数：0桁〜3桁、自動</summary>
	public enum ItiNumPoint { Zero, One, Two, Three, Auto }

	/// <summary>端数処理：四捨五入、切り捨て、切り上げ</summary>
	public enum ItiRoundMethod { Round, Down, Up }

	/// <summary>通貨記号：なし、¥、$、£、€</summary>
	public enum ItiCurrencySign { None = -1, Yen, Dollar, Pound, Euro }
}
