using System;
using System.Collections.Generic;
using System.Drawing;

namespace Alvelio.Objects
{
	/// <summary>
	/// グループオブジェクト：メンバーをまとめて選択・移動・リサイズする
	/// </summary>
	[Serializable]
	internal class ItiGroup : ItiDrawObject
	{
		public List<ItiDrawObject> m_listGroupObject = new List<ItiDrawObject>();
		/// <summary>メンバー側の変更でグループの領域だけを合わせ直すとき true（メンバーは動かさない）</summary>
		[NonSerialized] public bool m_bChildResize = false;
		/// <summary>外枠を描くか</summary>
		[NonSerialized] public bool m_bDrawOutLine = false;

		public ItiGroup(ItiDocument itiDoc) : base(itiDoc) { }

		public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
			foreach (ItiDrawObject itiObject in m_listGroupObject)
				itiObject.Draw(sender, graphics, bprint, bPDF);
		}
	}
}
