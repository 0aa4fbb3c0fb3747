/*
 * Shows a new MainFrame and checks that it becomes ItiApp.MainFrame, starts with no objects,
 * shares its document with the object view, hosts the canvas and edit box, sizes the formula
 * sheet, and hosts a visible spread after the menu handler for both windows runs.
 */
using Xunit;

namespace Alvelio.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensWithAnEmptyDocumentItsCanvasAndTablePane()
		{
			TestSetup.Init();
			MainFrame frame = new MainFrame();
			try
			{
				frame.Show();

				Assert.Same(frame, ItiApp.MainFrame);
				Assert.Empty(frame.m_itiDoc.m_listObjects);
				Assert.Same(frame.m_itiDoc, frame.m_itiObjView.m_itiDoc);
				Assert.Same(frame, frame.GetPictureBox().FindForm());
				Assert.Same(frame, frame.GetItiEditBox().FindForm());
				Assert.Equal(501, frame.fpSheetForFormula.ColumnCount);
				Assert.Equal(2001, frame.fpSheetForFormula.RowCount);

				frame.menuWindowBoth_Click(frame, System.EventArgs.Empty);
				Assert.Same(frame, frame.GetSpread().FindForm());
				Assert.True(frame.GetSpread().Visible);
			}
			finally
			{
				frame.Close();
				frame.Dispose();
			}
		}
	}
}
