/*
 * Rewrites one incoming window message code to another and shows the vertical split cursor before
 * normal handling.
 */
using System.Windows.Forms;

namespace Alvelio.Objects {
  public class CustomSplitConatiner : SplitContainer {
    protected override void WndProc(ref Message msg) {
      if (msg.Msg == 0x2201) {
        msg.Msg = 0x0201;
        this.Cursor = Cursors.VSplit;
      }
      base.WndProc(ref msg);
    }
  }
}
