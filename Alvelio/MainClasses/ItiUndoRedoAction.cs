/*
 * Keeps undo/redo history of the drawing-object list as binary-serialized snapshot files in the
 * work folder, named Undo0, Undo1, … and Redo0, Redo1, …, with two static counters acting as the
 * tops of two stacks. Add pushes a snapshot and empties the redo stack. Undo saves the current
 * list onto the redo stack and restores the newest undo snapshot into the list; Redo does the
 * reverse. Objects that leave the list during Undo or Redo have their formula cells blanked in the
 * shared formula sheet, and each call shifts the main frame's m_nUndoRedoCounter.
 */
using System;
using System.Collections.Generic; 
using System.IO; 
using System.Runtime.Serialization.Formatters.Binary;
using Alvelio.Objects ; 



namespace Alvelio.MainClasses
{
	class ItiUndoRedoAction 
	{
		/// <summary>
		/// Each counter equals the number of its snapshot files; the newest file is the one
		/// numbered count - 1 and the next push writes the file numbered count.
		/// </summary>
		static int nUndoCount = 0 ;
		static int nRedoCount = 0 ; 

		public static bool CanUndo() 
		{
			return !(nUndoCount == 0) ; 
		}

		public static bool CanRedo() 
		{
			return !(nRedoCount == 0) ;  
		}

		public static void ClearHistory() 
		{
			// Only files the counters cover are deleted; a failed delete is logged and skipped,
			// and the counters are still reset to 0.
			for ( int i = 0 ; i < nUndoCount ; i++ )
			{
				string sPath = ItiApp.WorkPath + "Undo" + Convert.ToString ( i ) ;  
				try
				{
					File.Delete ( sPath ) ; 
				}
				catch (Exception ex) 
				{
					ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
				}
			}

			for ( int i =  0 ; i < nRedoCount ; i++ )
			{
				string sPath = ItiApp.WorkPath + "Redo" + Convert.ToString ( i ) ; 
				try
				{
					File.Delete ( sPath ) ; 
				}
				catch (Exception ex) 
				{
					ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
				}
			}

			nUndoCount = 0 ; 
			nRedoCount = 0 ; 
		}

		/// <summary>
		/// Call before changing the list: the snapshot becomes Undo{nUndoCount}, e.g. with two
		/// snapshots it writes Undo2 and the count becomes 3.
		/// </summary>
		public static void Add ( List<Objects.ItiDrawObject> m_listObjects ) 
		{	string sPath = ItiApp.WorkPath + "Undo" + Convert.ToString ( nUndoCount ) ; 
			FileStream stream = File.Open ( sPath , FileMode.Create , 
			                               FileAccess.Write ) ; 
			BinaryFormatter bFormatter = new BinaryFormatter() ; 
			bFormatter.Serialize ( stream , m_listObjects ) ; 
			stream.Close () ; 
			nUndoCount++ ; 

			// A new change discards the redo branch, so every Redo file is deleted.
			for ( int i =  0 ; i < nRedoCount ; i++ )
			{
				sPath = ItiApp.WorkPath + "Redo" + Convert.ToString ( i ) ; 
				try
				{
					File.Delete ( sPath ) ; 
				}
				catch (Exception ex) 
				{
					ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
				}
			}

			nRedoCount = 0 ; 

			// Add and Redo decrement this counter while Undo increments it.
			ItiApp.MainFrame.m_nUndoRedoCounter-- ; 
		}

		public static bool Undo ( ref List<Objects.ItiDrawObject> m_listObjects )
		{
			// Returns false and leaves the list untouched when there is nothing to undo; the reset
			// also lifts a negative count back to 0.
			if ( nUndoCount <= 0 )
			{
				nUndoCount = 0 ; 
				return false ; 
			}

			// The current state is saved first, on top of the redo stack, so Redo can return to
			// it.
			string sPath = ItiApp.WorkPath + "Redo" + Convert.ToString ( nRedoCount ) ; 
			FileStream stream = File.Open ( sPath , FileMode.Create , 
			                               FileAccess.Write ) ; 
			BinaryFormatter bFormatter = new BinaryFormatter() ; 
			bFormatter.Serialize ( stream , m_listObjects ) ; 
			stream.Close () ;  

			nRedoCount++ ; 
			nUndoCount-- ; 

			// After the decrement the count names the newest snapshot: a count of 3 reads Undo2
			// and leaves Undo0 and Undo1.
			sPath = ItiApp.WorkPath + "Undo" + Convert.ToString ( nUndoCount ) ; 
			stream = File.Open ( sPath , FileMode.Open , 
			                               FileAccess.Read ) ; 
			bFormatter = new BinaryFormatter() ; 
			List<Objects.ItiDrawObject> undoObjects = ( List<Objects.ItiDrawObject> ) bFormatter.Deserialize ( stream );
			stream.Close () ; 
			
			try
			{
				// Deleting the consumed file keeps the files on disk in step with the counter.
				File.Delete ( sPath ) ;  
			}
			catch (Exception ex) 
			{
				ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
			}

			ItiApp.MainFrame.m_nUndoRedoCounter++ ; 

			FarPoint.Win.Spread.SheetView fp ; 
			// Command-line processing uses the application-level sheet; otherwise the main frame's
			// sheet.
			fp = ItiApp.IsProcessCommandLine ? ItiApp.fpSheetForFormula : 
				ItiApp.MainFrame.fpSheetForFormula ; 

			foreach ( Objects.ItiDrawObject obj in m_listObjects )
			{
				if ( obj is ItiRect || 
				    obj is ItiTableLink || obj is ItiGroup )
				{
					// Objects present now but absent from the restored snapshot are removed by
					// this undo, so their formula cells are cleared to a formula of "" and a value
					// of "0".
					if ( undoObjects.IndexOf ( obj ) < 0 )
					{
						if ( obj is ItiRect )
						{
							ItiRect rect = obj as ItiRect ; 
							// A rect owns the cell in row m_nIndex - 1 at column MaxColumns, e.g.
							// m_nIndex 5 clears row 4.
							fp.SetFormula ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "" ) ; 
							fp.SetValue ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "0" ) ; 
						}
						else if ( obj is ItiTableLink )
						{
							ItiTableLink table = obj as ItiTableLink ; 
							// A table link clears rows 0 to m_nNumRows - 1 in each column from
							// m_listSelectOrder minus one (entry 3 maps to column 2); each failing
							// cell is logged and the loops continue.
							for ( int i = 0 ; i < table.m_nNumRows ; i++ )
								for ( int j = 0 ; j < table.m_listSelectOrder.Count ; j++ )
									try
							{
								fp.SetFormula ( i , table.m_listSelectOrder[j] - 1, "" ) ; 
								fp.SetValue ( i , table.m_listSelectOrder[j] - 1, "0" ) ; 
							}
							catch ( Exception ex ) 
							{
								ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
							}
						}
						else if ( obj is ItiGroup ) 
						{
							ItiGroup grp = obj as ItiGroup ;  
							// Only rects and table links directly inside the group are cleared;
							// nested groups are not descended into.
							foreach ( ItiDrawObject objj in grp.m_listGroupObject )
							{
								if ( objj is ItiRect )
								{
									ItiRect rect = objj as ItiRect ; 
									fp.SetFormula ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "" ) ; 
									fp.SetValue ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "0" ) ; 
								}
								else if ( objj is ItiTableLink )
								{
									ItiTableLink table = objj as ItiTableLink ; 
									for ( int i = 0 ; i < table.m_nNumRows ; i++ )
										for ( int j = 0 ; j < table.m_listSelectOrder.Count ; j++ )
											try
									{
										fp.SetFormula ( i , table.m_listSelectOrder[j] - 1, "" ) ; 
										fp.SetValue ( i , table.m_listSelectOrder[j] - 1, "0" ) ; 
									}
									catch ( Exception ex ) 
									{
										ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
									}
								}
							}
						}
					}
				}
			}

			// Contents are replaced in place, so the caller's list instance stays the same object.
			m_listObjects.Clear () ; 
			m_listObjects.AddRange ( undoObjects ) ; 
			undoObjects.Clear () ; 
			undoObjects = null ; 

			return true ; 
		}

		public static bool Redo ( ref List<Objects.ItiDrawObject> m_listObjects )
		{
			if ( nRedoCount <= 0 )
			{
				nRedoCount = 0 ; 
				return false ; 
			}

			// Mirror of Undo: the current list goes to Undo{nUndoCount} before Redo{nRedoCount -
			// 1} is read and deleted.
			string sPath = ItiApp.WorkPath + "Undo" + Convert.ToString ( nUndoCount ) ; 
			FileStream stream = File.Open ( sPath , FileMode.Create , 
			                               FileAccess.Write ) ; 
			BinaryFormatter bFormatter = new BinaryFormatter() ; 
			bFormatter.Serialize ( stream , m_listObjects ) ; 
			stream.Close () ;  

			nUndoCount++ ; 
			nRedoCount-- ; 

			sPath = ItiApp.WorkPath + "Redo" + Convert.ToString ( nRedoCount ) ; 
			stream = File.Open ( sPath , FileMode.Open , 
			                               FileAccess.Read ) ; 
			bFormatter = new BinaryFormatter() ; 
			List<Objects.ItiDrawObject> redoObjects = ( List<Objects.ItiDrawObject> ) bFormatter.Deserialize ( stream );
			stream.Close () ; 
			
			try
			{
				File.Delete ( sPath ) ;  
			}
			catch (Exception ex) 
			{
				ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
			}

			ItiApp.MainFrame.m_nUndoRedoCounter = 
				ItiApp.MainFrame.m_nUndoRedoCounter - 1 ; 

			FarPoint.Win.Spread.SheetView fp ; 
			fp = ItiApp.IsProcessCommandLine ? ItiApp.fpSheetForFormula : 
				ItiApp.MainFrame.fpSheetForFormula ; 

			foreach ( Objects.ItiDrawObject obj in m_listObjects )
			{
				if ( obj is ItiRect || 
				    obj is ItiTableLink || obj is ItiGroup )
				{
					// Same clearing rule as Undo, judged against the restored redo snapshot.
					if ( redoObjects.IndexOf ( obj ) < 0 )
					{
						if ( obj is ItiRect )
						{
							ItiRect rect = obj as ItiRect ; 
							fp.SetFormula ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "" ) ; 
							fp.SetValue ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "0" ) ; 
						}
						else if ( obj is ItiTableLink )
						{
							ItiTableLink table = obj as ItiTableLink ; 
							for ( int i = 0 ; i < table.m_nNumRows ; i++ )
								for ( int j = 0 ; j < table.m_listSelectOrder.Count ; j++ )
									try
							{
								fp.SetFormula ( i , table.m_listSelectOrder[j] - 1, "" ) ; 
								fp.SetValue ( i , table.m_listSelectOrder[j] - 1, "0" ) ; 
							}
							catch ( Exception ex ) 
							{
								ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
							}
						}
						else if ( obj is ItiGroup ) 
						{
							ItiGroup grp = obj as ItiGroup ;  
							foreach ( ItiDrawObject objj in grp.m_listGroupObject )
							{
								if ( objj is ItiRect )
								{
									ItiRect rect = objj as ItiRect ; 
									fp.SetFormula ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "" ) ; 
									fp.SetValue ( rect.m_nIndex - 1, ItiDocument.MaxColumns , "0" ) ; 
								}
								else if ( objj is ItiTableLink )
								{
									ItiTableLink table = objj as ItiTableLink ; 
									for ( int i = 0 ; i < table.m_nNumRows ; i++ )
										for ( int j = 0 ; j < table.m_listSelectOrder.Count ; j++ )
											try
									{
										fp.SetFormula ( i , table.m_listSelectOrder[j] - 1, "" ) ; 
										fp.SetValue ( i , table.m_listSelectOrder[j] - 1, "0" ) ; 
									}
									catch ( Exception ex ) 
									{
										ItiApp.WriteBJYLogFile ( ex.ToString () ) ; 
									}
								}
							}
						}
					}
				}
			}

			// In-place replacement, as in Undo.
			m_listObjects.Clear () ; 
			m_listObjects.AddRange ( redoObjects ) ; 
			redoObjects.Clear () ; 
			redoObjects = null ; 

			return true ; 
		}
	}
}
