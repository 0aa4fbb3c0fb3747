using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters.Binary;

namespace Alvelio.Objects
{
	/// <summary>
	/// Holds an object's region in document units and the selection, preview and lock state it
	/// shares with its group. Handles and hit tests work in zoomed client pixels.
	/// </summary>
	[Serializable()]
    internal class ItiDrawObject : IDisposable
	{
		#region 멤버 변수 선언

		///<summary>도형의 Shape Type</summary>
		private enum Shape {none, text, image, shape, recog, book, temptexts}

		///<summary>도형의 상태</summary>
		private enum TrackerState {normal, selected, active}
		
		///<summary>도형의 크기 조정 조절관</summary>
		[NonSerialized] public static int m_nTrackPointOffset = 3;
		
		///<summary>마우스에 의해 도형이 움직일 때마다 다시 Rendering 하지 않고 이전 모습을 저장시키기 위한 멤버 변수</summary>
		[NonSerialized] 		public static RectangleF rtLast = new RectangleF();

		[NonSerialized] protected const float RegionMinSize = 2;

		[NonSerialized] protected const int m_nMovingClrTrans = 200;

		[NonSerialized] public bool m_bIsPreviewRect = false;// 미리보기 만들기 시.

		[NonSerialized] public ItiDocument m_pDocument = null; // this 를 만들 때의 document	

		[NonSerialized] protected bool disposed = false;
		
		[NonSerialized] protected bool m_bCopying = false;

		[NonSerialized] public bool		m_bIsSelecting = false;
		[NonSerialized] public bool		m_bIsCreating = false;	// 복제 중 작성하는 도형 인지 알 수 있게 하기 위하여.
		[NonSerialized] public bool		m_bSnapOneself = false;
		public  bool		m_bIsGroupMember = false;	// 그룹에 속해 있는 멤버?
		public ItiDrawObject	m_itiGroupParent = null;	// 그룹 속에 속해 있는 경우 이 정보를 이용해 Group에 접근 할 수 있음.

		private bool m_bLockRate = false;		// 비율을 유지시킬 것인지?
		private bool m_bLockRegion = false;

		[NonSerialized] public float	fObjectHW = 0; // 신규도형 & 리사이즈 할때 hw 고정시키기

        public bool SetPreview
        {
            get { return m_bIsPreviewRect; }
            set
            {
                m_bIsPreviewRect = value;
                // Preview state is shared by the whole group, so the parent and every other member
                // get the same value.
                if (m_bIsGroupMember && m_itiGroupParent != null)
                {
                    m_itiGroupParent.m_bIsPreviewRect = value;
                    ItiGroup itiGroup = (ItiGroup)m_itiGroupParent;
                    foreach (ItiDrawObject itiObj in itiGroup.m_listGroupObject)
                    {
                        if (itiObj != this)
                        {
                            itiObj.m_bIsPreviewRect = value;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Draw position
		/// </summary>
		protected RectangleF _Position = new RectangleF();
		[NonSerialized] protected RectangleF rtOldRegion = new RectangleF();

		#endregion

		#region 생성자 및 소멸자

		public void Dispose()
		{
			Dispose(true);
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		// Dispose(bool disposing) executes in two distinct scenarios.
		// If disposing equals true, the method has been called directly
		// or indirectly by a user's code. Managed and unmanaged resources
		// can be disposed.
		// If disposing equals false, the method has been called by the 
		// runtime from inside the finalizer and you should not reference 
		// other objects. Only unmanaged resources can be disposed.
		protected virtual void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				this.disposed = true;
			}
		}
        
		public	virtual RectangleF Region
		{
			get	{return _Position;}
			set	
			{
				// The rectangle is stored normalized, so a negative size moves the origin:
				// (10,10,-4,6) is stored as (6,10,4,6).
				_Position=new RectangleF(Math.Min(value.Left,value.Right),
					Math.Min(value.Top,value.Bottom),Math.Abs(value.Right-value.Left),
					Math.Abs(value.Top-value.Bottom));
			}
		}

		public	virtual SizeF MinimumSize ()
		{	return new SizeF(1,1);	}
	
		public	virtual bool SetCopying
		{	
			get { return m_bCopying; }
			set	{ m_bCopying = value; }
		}

		public	virtual bool SetSelection
		{
			get { return m_bIsSelecting; }
			set
			{
				m_bIsSelecting = value;
				// Group membership follows from having a parent. SetLockRate and SetLockRegion
				// propagate only when this flag is already set.
				if (m_itiGroupParent != null) 
				{
					m_bIsGroupMember = true;
					if (value)
					{   
						// Selecting any member selects the group.
						m_itiGroupParent.SetSelection = true;
					}
					//	Unselect는 그룹 멤버중에 하나라도 Selected가 true로 존재하는 경우 false를 반환하지 않는다
					else
					{
						ItiGroup itiGroup = m_itiGroupParent as ItiGroup;
						
						int nTrueCount = 0;
						foreach (ItiDrawObject itiDrawObj in itiGroup.m_listGroupObject)
						{
							if (itiDrawObj.SetSelection == true) nTrueCount++;
						}
						
						// Unselecting a member unselects the group only when no member is still
						// selected and the group is not in the view's selected list. This member's
						// flag is already false when the count is taken.
						if ((nTrueCount == 0) && ItiApp.MainFrame.m_itiObjView.m_listSelectedObj.Contains(m_itiGroupParent) == false)
						{
							m_itiGroupParent.SetSelection = false;
						}
					}
				}
				else
				{
					m_bIsGroupMember = false;
				}
                }
		}

		public	bool SetLockRate
		{
			get { return m_bLockRate; }
			set
			{
				m_bLockRate = value;                
				if (m_bIsGroupMember && m_itiGroupParent != null) 
				{
					m_bIsGroupMember = true;
					
					if(value) 
					{
						m_itiGroupParent.SetLockRate = true;
					}
					else
					{
						ItiGroup itiGroup = m_itiGroupParent as ItiGroup;
						
                        int nLockCount=0;

						foreach (ItiDrawObject itiDrawObj in itiGroup.m_listGroupObject)
						{
							if (itiDrawObj.SetLockRate == true) nLockCount++;
						}

						// Locking any member locks the group, and the group is unlocked only when
						// no member is still locked.
						if (nLockCount == 0) m_itiGroupParent.SetLockRate = false;
					}
				}                
			}
		}

		public	bool SetLockRegion
		{
			get { return m_bLockRegion; }
			set
			{
				m_bLockRegion = value;
				if (m_bIsGroupMember && m_itiGroupParent != null) 
				{
					m_bIsGroupMember = true;
					
					if(value) 
					{
						m_itiGroupParent.SetLockRegion = true;
					}
					else
					{
						ItiGroup itiGroup = m_itiGroupParent as ItiGroup;
						
						int nLockCount=0;

						foreach (ItiDrawObject itiDrawObj in itiGroup.m_listGroupObject)
						{
							if (itiDrawObj.SetLockRegion == true) nLockCount++;
						}

						// The same rule as for the rate lock: the group is unlocked only when no
						// member holds the region lock.
						if (nLockCount == 0) m_itiGroupParent.SetLockRegion = false;
					}
				}
			}
		}

		#endregion Accessors

		#region Constructors

		private	ItiDrawObject(){}

		public ItiDrawObject(ItiDocument itiDoc) : this()
		{
			m_pDocument = itiDoc;
            Region = new RectangleF();
		}

		~ItiDrawObject()
		{
			Dispose(false);
			m_pDocument = null;
		}

		#endregion Constructors

		#region Invalidation Methods

		/// <summary>
		/// This object has changed and desires the View that it must draw itself.
		/// </summary>
		public virtual void Invalidate()
		{
            // 2011.02.25 Console에서 처리시 무시해 주기 위하여.
            if (ItiApp.IsProcessCommandLine == false)
                using (Region rgnClip = ClipRegion()) ItiApp.MainFrame.GetPictureBox().Invalidate(rgnClip);
		}

		/// <summary>
		/// Determine the region that one view must redraw to completely render this drawing object.
		/// 윈도우 pixel단위로 계산할지 시스템 pixel단위로 계산하는지에 따라 ClipRegion 의 계산법이 달라진다.
		/// 
		/// DisplaySystemPixelUnit == true 일때 : doc.Zoom
		/// DisplaySystemPixelUnit == false 일때 : screenResolution / 72 * doc.Zoom
		/// 72 는 System Pixel.
		/// </summary>
		public virtual Region ClipRegion()
		{
			SizeF SystemPixelSize;
			// The scale is screen DPI / 72 times the zoom, so 96 DPI at zoom 1 gives about 1.33
			// pixels per unit. In the other branch it is the zoom alone.
			if(ItiDocument.DisplaySystemPixelUnit == false)	// PictureBox의 물리적인 해상도 단위로 사용
			{
				SystemPixelSize = new SizeF(ItiApp.ScreenResolution.X / 72 * ItiApp.MainFrame.m_itiDoc.m_fZoom, ItiApp.ScreenResolution.Y / 72 * ItiApp.MainFrame.m_itiDoc.m_fZoom);
			}
			else								// Graphics의 기본 PageUnit인 물리적 해상도(DPI) 단위로 사용			
			{
				SystemPixelSize = new SizeF(ItiApp.MainFrame.m_itiDoc.m_fZoom, ItiApp.MainFrame.m_itiDoc.m_fZoom);
			}            

			// 오른쪽이나 아래쪽과 경계를 맺는 도형들은 border의 조절점도 다 보이게 하려면 추가보정 필요
			// TrackerSize의 크기에 관계없이 보정.
			RectangleF      rt = new RectangleF(Math.Min(this.Region.Left, this.Region.Right), Math.Min(this.Region.Top, this.Region.Bottom), Math.Abs(this.Region.Width), Math.Abs(this.Region.Height));
			// The region is scaled to client pixels and widened by
			// RegionMinSize*m_nTrackPointOffset+1 on each side, 7 with the values here, so handles
			// that stick 3 pixels out are repainted too. At scale 1, region (10,10,30,20) gives
			// (3,3,44,34).
			return new Region(new RectangleF(SystemPixelSize.Width * rt.Left - RegionMinSize * m_nTrackPointOffset - 1, SystemPixelSize.Height * rt.Top - m_nTrackPointOffset * RegionMinSize - 1, SystemPixelSize.Width * rt.Width + RegionMinSize * 2 * m_nTrackPointOffset + 2, SystemPixelSize.Height * rt.Height + m_nTrackPointOffset * RegionMinSize * 2 + 2));
        }

        #endregion

        #region 드로잉 관련 메서드

        public virtual void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
		}

		/// <summary>
		/// 도형 선택을 나타내는 외곽선 Rectange을 표시
		/// </summary>
		public virtual void DrawOutline(object sender, Graphics graphics)
		{
			graphics.PageUnit = GraphicsUnit.Pixel; // PageUnit = Document; DC = Pixel 사이즈의 조화를 위하여 Pixel 사용				

			Pen		pen = new Pen(Color.Black);

			SolidBrush solidBrush = new SolidBrush(Color.White);

			SizeF SystemPixelSize;
			if(ItiDocument.DisplaySystemPixelUnit == false)	// PictureBox의 물리적인 해상도 단위로 사용
			{
				SystemPixelSize = new SizeF(ItiApp.ScreenResolution.X / 72 * ItiApp.MainFrame.m_itiDoc.m_fZoom, ItiApp.ScreenResolution.Y / 72 * ItiApp.MainFrame.m_itiDoc.m_fZoom);
			}
			else								// Graphics의 기본 PageUnit인 물리적 해상도(DPI) 단위로 사용			
			{
				SystemPixelSize = new SizeF(ItiApp.MainFrame.m_itiDoc.m_fZoom, ItiApp.MainFrame.m_itiDoc.m_fZoom);
			}            

			//rtTrack : Client 영역에서의 도형 위치
			Rectangle  rtTrack = new Rectangle(Convert.ToInt32(this._Position.Left * SystemPixelSize.Width), Convert.ToInt32(this._Position.Top * SystemPixelSize.Height),
				System.Convert.ToInt32(this._Position.Width * SystemPixelSize.Width), System.Convert.ToInt32(this._Position.Height * SystemPixelSize.Height));
			//nOffsetTrack : 조절선에서 조절점까지의 거리
			int nOffsetTrack = m_nTrackPointOffset;
			
			// 사각형 조절점
			Rectangle[]	rtHandle = new Rectangle[]{
													  new Rectangle(rtTrack.Left-nOffsetTrack,						rtTrack.Top-nOffsetTrack,						2*nOffsetTrack,2*nOffsetTrack),
													  new Rectangle(rtTrack.Left-nOffsetTrack+rtTrack.Width/2,		rtTrack.Top-nOffsetTrack,						2*nOffsetTrack,2*nOffsetTrack),
													  new Rectangle(rtTrack.Right-nOffsetTrack,						rtTrack.Top-nOffsetTrack,						2*nOffsetTrack,2*nOffsetTrack),
													  new Rectangle(rtTrack.Right-nOffsetTrack,						rtTrack.Top-nOffsetTrack+rtTrack.Height/2,		2*nOffsetTrack,2*nOffsetTrack),
													  new Rectangle(rtTrack.Right-nOffsetTrack,						rtTrack.Bottom-nOffsetTrack,					2*nOffsetTrack,2*nOffsetTrack),
													  new Rectangle(rtTrack.Left-nOffsetTrack+rtTrack.Width/2,		rtTrack.Bottom-nOffsetTrack,					2*nOffsetTrack,2*nOffsetTrack),
													  new Rectangle(rtTrack.Left-nOffsetTrack,						rtTrack.Bottom-nOffsetTrack,					2*nOffsetTrack,2*nOffsetTrack),
													  new Rectangle(rtTrack.Left-nOffsetTrack,						rtTrack.Top-nOffsetTrack+rtTrack.Height/2,		2*nOffsetTrack,2*nOffsetTrack)
			};
			// Each handle is a 2*offset square centred on a corner or edge midpoint, 6x6 pixels
			// with an offset of 3. The order matches GetHandlePoint.
			graphics.FillRectangles(solidBrush, rtHandle);				// 조절점 내부 채우기
			graphics.DrawRectangles(pen, rtHandle);						// 조절점. 사각형 그리기
			solidBrush.Dispose();
			pen.Dispose();
		}

		/// <summary>
		/// 드래그 하는 동안 사각형의 외곽선을 표시함 (현재 위치 사각형과 커서를 누른채 뗀 위치 사각형 두 개)
		/// </summary>
		/// <param name="sender">Picture Box</param>
		/// <param name="rtRectangle">현재 도형의 위치</param>
		public virtual void DrawTrackline(object sender, Rectangle rtRectangle)
		{
            // 마우스에 의해 이미지가 움직일때 이미지를 계속 Rendering 하지 않고 이전 위치의 외곽선을 반전시켜 지운다.
            if (rtLast.IsEmpty == false)
			{
				// DrawReversibleFrame inverts pixels, so drawing the same frame again erases it.
				// The previous frame is drawn first to remove it, then the new one, and rtLast
				// must always hold what is on screen. An empty rectangle only erases. rtLast is
				// static, so all objects share one frame on screen.
				Rectangle rtPhysicLast = ItiObjectView.ConvertToPhysicPixel(rtLast);
				// DrawReversibleFrame draws in screen coordinates, so the location is converted
				// from picture box client coordinates.
				rtPhysicLast.Location = ((PictureBox)sender).PointToScreen(rtPhysicLast.Location);
				ControlPaint.DrawReversibleFrame(rtPhysicLast, ((PictureBox)sender).BackColor, FrameStyle.Dashed);
			} 
			if (rtRectangle.IsEmpty == false)  // 마우스에 의해 이미지가 현재 움직이고 있는 위치를 그린다.
			{                
                Rectangle rtPhysicRectangle = ItiObjectView.ConvertToPhysicPixel(rtRectangle);
                rtPhysicRectangle.Location = ((PictureBox)sender).PointToScreen(rtPhysicRectangle.Location);
                ControlPaint.DrawReversibleFrame(rtPhysicRectangle, ((PictureBox)sender).BackColor, FrameStyle.Dashed);
			}

			rtLast = rtRectangle;
		}

		#endregion

		#region Hittest, ObjectType, Compare Methods

		public	virtual ItiEnumResize IsMouseOnHandle(PointF ptMouseLocation, ref Cursor cursor)
		{
			// Handles are in zoomed pixels, so the mouse point is scaled by the zoom before
			// testing. Each handle is widened by 1/zoom on every side.
			RectangleF rtPoint = new RectangleF(ptMouseLocation.X * ItiApp.MainFrame.m_itiDoc.m_fZoom, ptMouseLocation.Y * ItiApp.MainFrame.m_itiDoc.m_fZoom, 1, 1);

			RectangleF[]	rtTrack = this.GetHandlePoint();
			int nSize = rtTrack.GetLength(0);
    		
			RectangleF		rtAllow = new RectangleF();
			RectangleF		rt = new RectangleF();
			ItiEnumResize         resizeTrack = ItiEnumResize.none;
			bool bOnHandle = false;

			//표기, 핸들 옆의 선 처리
			float fSpreadSize;
			fSpreadSize = 1/ ItiApp.MainFrame.m_itiDoc.m_fZoom;

			for (int i=0;i<nSize;i++)
			{
				rtAllow = rtTrack[i];
				rt = rtPoint;
				
				rtAllow.Inflate(fSpreadSize, fSpreadSize);
 				rtAllow.Intersect(rt);
				if(rtAllow.IsEmpty != true)
				{
					// The handle index maps to the resize mode as i+1. GetHandlePoint and
					// DrawOutline must keep the same order: left-top, top, right-top, right,
					// right-bottom, bottom, left-bottom, left.
					resizeTrack = (ItiEnumResize) (i + 1);
					bOnHandle = true;
					break;
				}
			}

			if (bOnHandle == false)
			{
				// The body test uses the unscaled document point against Region, unlike the handle
				// test above.
				if (Region.Contains(ptMouseLocation))
				{
					cursor = Cursors.SizeAll;
				}
				else
				{
					cursor = Cursors.Default;
				}
				return ItiEnumResize.none;
			}

            switch (resizeTrack)
			{
				case ItiEnumResize.resizeLeftTop :
				case ItiEnumResize.resizeRightBottom :	cursor = Cursors.SizeNWSE; break;

				case ItiEnumResize.resizeRightTop:
				case ItiEnumResize.resizeLeftBottom :	cursor = Cursors.SizeNESW; break;
				
				case ItiEnumResize.resizeTop:		
				case ItiEnumResize.resizeBottom :		cursor = Cursors.SizeNS; break;
				
				case ItiEnumResize.resizeRight:		
				case ItiEnumResize.resizeLeft :		cursor = Cursors.SizeWE; break;
				
                default:                            cursor = Cursors.Default; return ItiEnumResize.none; 
			}
			return resizeTrack;
		}
				
		public	virtual bool IsEquals(ItiDrawObject itiObj)
		{
			return false;
		}
		#endregion

		#region 조절관(Resize) 관련 메서드

		/// <summary>
		/// 조절관의 위치를 반환
		/// </summary>
		/// <returns>도형이 Rectangle일 때는 각 조절점의 좌표를 반환함</returns>
		public virtual RectangleF[] GetHandlePoint()
		{
			return new RectangleF[]{
													   new RectangleF(	this.Region.Left *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 this.Region.Top *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 2*m_nTrackPointOffset,			2*m_nTrackPointOffset),
													   new RectangleF((this.Region.Left + this.Region.Width/2) * ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,						 this.Region.Top *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 2*m_nTrackPointOffset,			2*m_nTrackPointOffset),
													   new RectangleF(this.Region.Right *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 this.Region.Top *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 2*m_nTrackPointOffset,			2*m_nTrackPointOffset),
													   new RectangleF(this.Region.Right *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								(this.Region.Top + this.Region.Height/2)* ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,	2*m_nTrackPointOffset,			2*m_nTrackPointOffset),
													   new RectangleF(this.Region.Right *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 this.Region.Bottom *	 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 2*m_nTrackPointOffset,			2*m_nTrackPointOffset),
													   new RectangleF((this.Region.Left + this.Region.Width/2) * ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,						 this.Region.Bottom *	 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 2*m_nTrackPointOffset, 		2*m_nTrackPointOffset),
													   new RectangleF(this.Region.Left *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 this.Region.Bottom *	 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								 2*m_nTrackPointOffset,			2*m_nTrackPointOffset),
													   new RectangleF(this.Region.Left *		 ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,								(this.Region.Top + this.Region.Height/2)* ItiApp.MainFrame.m_itiDoc.m_fZoom - m_nTrackPointOffset,	2*m_nTrackPointOffset,			2*m_nTrackPointOffset)
												   };
		}

		public virtual bool ParsingItiXML(string strValue)
		{
			return false;
		}

		public RectangleF	OldRegion
		{
			set	{}
			get	{ return rtOldRegion; } 
		}
		
		// shift+resize 에 의한 비율보정 후 duplicate 될 경우 fObjectHW 값 보정에 사용
		// 세가지 모드 : copy, new, create
		public void CalcHW(int nIsMovingMode)
        {
            // Mode 0 is a copy and fixes the ratio to 1, and mode 1 clears it. Mode 2 computes it
            // only while it is still 0, which serves as "not yet set". Any other value always
            // recomputes it from the current size.
            if(nIsMovingMode == 0) // 복제시는 비율보정 의미 없음
			{
				fObjectHW = 1;
            }
            else if(nIsMovingMode == 1) // new모드
			{
				fObjectHW = 0;
            }
            //Create(그림, 도형 등 객체 생성) 모드 일 경우
			else if(nIsMovingMode == 2)
			{
				if(fObjectHW == 0)  // Align에서 fObjectHW 강제변경에 대한 보정안에서만
				{
					fObjectHW = _Position.Height/_Position.Width;
				}
			}
			else
			{
				fObjectHW = _Position.Height/_Position.Width;
			}
        }

		public virtual void Resize(ItiEnumResize m_itiResizeState, PointF ptDown, PointF ptMousePoint, int nIsMovingMode)
		{
			// Snapping goes through the document, so without one nothing is resized.
			if (m_pDocument == null) return;

			// 일단 Down ~ Current 차이를 구함
			PointF ptMoveOffset = new PointF(ptMousePoint.X - ptDown.X, ptMousePoint.Y - ptDown.Y);
			// ptResizeOffset is the negated move. For a dragged left or top edge the location
			// moves with the mouse and the size changes the other way, so the opposite edge stays
			// where it was.
			PointF ptResizeOffset = new PointF(ptDown.X - ptMousePoint.X, ptDown.Y - ptMousePoint.Y);  

			//Check the ptOldRegion is exist. .
			PointF pt = rtOldRegion.Location;   // 0 ~ MousePoint ~ 0 인 경우를 체크하기 위하여
			// rtOldRegion is the snapshot that every call of one drag works from. Offsets from
			// ptDown are applied to it, not to the current Region, so repeated calls do not add
			// up. It is taken only when both its location and size are empty, that is on the first
			// call after construction, EndResize or CancelResize.
			if (pt.IsEmpty == true)
			{
				if ((rtOldRegion.Size.IsEmpty == true))	// rectange의 size 상태를 체크, 크기가 생겼으면 규격의 문제가 발생한다
				{
                    // 그룹안에 여러개의 객체가 포함되어 있을때
                    // 캡쳐모드로 동작할 경우 객체들이 모두 잘못된 Region 값을 가지는 경우가 존재함.
                    // 객체의 Region값이 0,0 0,0 으로 되어있음.
                    rtOldRegion = Region; // new RectangleF 한 상황 에서 여러번  MouseDown시 처음 값이 계속 뭍어 나와 버림
                    
                }				
			}

			RectangleF rtCalcRegion = new RectangleF();

			RectangleF rtParentArea = new RectangleF();

			float fCoord;	// shift+resize 일 때 계산된 좌표

			bool bShiftKey = (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift);

			//마우스 드래그에 의해 Resizing이 일어나는 부분
			switch (m_itiResizeState)
			{
				// 왼쪽 상단에 대한 처리 좌표가 모두 이동하여야 한다
				case ItiEnumResize.resizeLeftTop : 
					rtParentArea = rtOldRegion;
					rtParentArea.Location = new PointF(rtParentArea.Location.X +ptMoveOffset.X, rtParentArea.Location.Y + ptMoveOffset.Y);
					rtParentArea.Size = new SizeF(rtParentArea.Width + ptResizeOffset.X, rtParentArea.Height + ptResizeOffset.Y);
					// Only the dragged corner is snapped, and the size is taken back from the
					// fixed right and bottom edges. This corner is first rounded to whole units by
					// Convert.ToInt32, which rounds halves to even (2.5 to 2).
					rtCalcRegion.Location = m_pDocument.ThroughSnap(new Point(Convert.ToInt32(rtParentArea.X), Convert.ToInt32(rtParentArea.Y)));
					rtCalcRegion.Size = new SizeF(rtParentArea.Right - rtCalcRegion.Left , rtParentArea.Bottom - rtCalcRegion.Top);
                                        
					// Proportional resize keeps the height/width ratio of the snapshot. Old 100x50
					// has ratio 0.5. Dragged to 120x80, 80/120 is not below 0.5, so the height
					// becomes 120*0.5=60. Dragged to 120x40, 0.33 is lower, so the width becomes
					// 40/0.5=80. Math.Sign keeps a flipped drag flipped.
					if(SetLockRate || bShiftKey)
					{
					    if((rtCalcRegion.Width != 0) && (rtOldRegion.Width != 0))
					    { 
						    fObjectHW = rtOldRegion.Height/ rtOldRegion.Width;

						    fCoord = Math.Abs(rtCalcRegion.Height / rtCalcRegion.Width);

						    if(fCoord < fObjectHW)
						    {
							    if(fObjectHW !=0)
							    {
								    rtCalcRegion.Width = Math.Abs(rtCalcRegion.Height) / fObjectHW * Math.Sign(rtCalcRegion.Width);
							    }
						    }
						    else    // 가로가 더 길 때
						    {
							    rtCalcRegion.Height = Math.Abs(rtCalcRegion.Width) * fObjectHW * Math.Sign(rtCalcRegion.Height);
						    }

						    // The corrected size is anchored again on the opposite corner of the
						    // snapshot, so the bottom-right corner stays put while the top-left
						    // follows the ratio. Each corner case anchors on its own opposite
						    // corner.
						    rtCalcRegion.Location = new PointF(rtOldRegion.Right - rtCalcRegion.Width, rtOldRegion.Bottom - rtCalcRegion.Height);
                    
					    }
					}
					break;
				// 우측 하단과 시점이 동일하다
				case ItiEnumResize.resizeRightBottom  : 
					rtParentArea = rtOldRegion;
					rtParentArea.Size = new SizeF(rtParentArea.Width + ptMoveOffset.X, rtParentArea.Height + ptMoveOffset.Y);
					rtCalcRegion.Location = m_pDocument.ThroughSnap(new PointF(rtParentArea.Right, rtParentArea.Bottom));
					rtCalcRegion = new RectangleF (rtParentArea.Location, new SizeF (rtCalcRegion.X - rtParentArea.X, rtCalcRegion.Y - rtParentArea.Y));

					if(SetLockRate || bShiftKey)
					{
					    if((rtCalcRegion.Width != 0) && (rtOldRegion.Width != 0))
					    {
						    fObjectHW = rtOldRegion.Height/ rtOldRegion.Width;

						    fCoord = Math.Abs(rtCalcRegion.Height / rtCalcRegion.Width);

						    if(fCoord < fObjectHW)
						    {
							    if(fObjectHW !=0)
							    {
								    rtCalcRegion.Width = Math.Abs(rtCalcRegion.Height) / fObjectHW * Math.Sign(rtCalcRegion.Width);
							    }
						    }
						    else    // 가로가 더 길 때
						    {
							    rtCalcRegion.Height = Math.Abs(rtCalcRegion.Width) * fObjectHW * Math.Sign(rtCalcRegion.Height);
						    }

						    rtCalcRegion.Location = new PointF(rtOldRegion.Left, rtOldRegion.Top);	
					    }
					}
					break;

				case ItiEnumResize.resizeLeftBottom : 
					rtParentArea = rtOldRegion;
					rtParentArea.Location = new PointF(rtParentArea.Location.X + ptMoveOffset.X, rtParentArea.Location.Y );
					rtParentArea.Size = new SizeF(rtParentArea.Width + ptResizeOffset.X, rtParentArea.Height + ptMoveOffset.Y);
					rtCalcRegion.Location = m_pDocument.ThroughSnap(new PointF(rtParentArea.Left, rtParentArea.Bottom));
					rtCalcRegion = new RectangleF(rtCalcRegion.X, rtParentArea.Top,  rtParentArea.Right - rtCalcRegion.X, rtCalcRegion.Y - rtParentArea.Top);

					if(SetLockRate || bShiftKey)
					{
					    if((rtCalcRegion.Width != 0) && (rtOldRegion.Width != 0))
					    {
						    fObjectHW = rtOldRegion.Height/ rtOldRegion.Width;

						    fCoord = Math.Abs(rtCalcRegion.Height / rtCalcRegion.Width);

						    if(fCoord < fObjectHW)
						    {
							    if(fObjectHW !=0)
							    {
								    rtCalcRegion.Width = Math.Abs(rtCalcRegion.Height) / fObjectHW * Math.Sign(rtCalcRegion.Width);
							    }
						    }
						    else   
						    {
							    rtCalcRegion.Height = Math.Abs(rtCalcRegion.Width) * fObjectHW * Math.Sign(rtCalcRegion.Height);
						    }
						    rtCalcRegion.Location = new PointF(rtOldRegion.Right - rtCalcRegion.Width, rtOldRegion.Top);
					    }
					}
					break;
				case ItiEnumResize.resizeRightTop : 
					rtParentArea = rtOldRegion;
					rtParentArea.Location = new PointF(rtParentArea.Location.X, rtParentArea.Location.Y + ptMoveOffset.Y);
					rtParentArea.Size = new SizeF(rtParentArea.Width + ptMoveOffset.X, rtParentArea.Height + ptResizeOffset.Y);
					rtCalcRegion.Location = m_pDocument.ThroughSnap(new PointF(rtParentArea.Right, rtParentArea.Top));
					rtCalcRegion = new RectangleF(rtParentArea.Left, rtCalcRegion.Y, rtCalcRegion.X - rtParentArea.Left, rtParentArea.Bottom - rtCalcRegion.Y);

					if(SetLockRate || bShiftKey)
					{
					    if((rtCalcRegion.Width != 0) && (rtOldRegion.Width != 0))
					    {
						    fObjectHW = rtOldRegion.Height/ rtOldRegion.Width;

						    fCoord = Math.Abs(rtCalcRegion.Height / rtCalcRegion.Width);

						    if(fCoord < fObjectHW)
						    {
							    if(fObjectHW !=0)
							    {
								    rtCalcRegion.Width = Math.Abs(rtCalcRegion.Height) / fObjectHW * Math.Sign(rtCalcRegion.Width);
							    }
						    }
						    else   
						    {
							    rtCalcRegion.Height = Math.Abs(rtCalcRegion.Width) * fObjectHW * Math.Sign(rtCalcRegion.Height);
						    }
						    rtCalcRegion.Location = new PointF(rtOldRegion.Left, rtOldRegion.Bottom - rtCalcRegion.Height);
					    }
					}
					break;

				// 위쪽은 Y축만 오프셋 값을 이동시키고 높이가 조절 되도록만 한다
				case ItiEnumResize.resizeTop : 
					// The top, bottom, left and right handles change one dimension only and never
					// apply the ratio lock.
					rtParentArea = rtOldRegion;
					rtParentArea.Location = new PointF(rtParentArea.Location.X, rtParentArea.Location.Y + ptMoveOffset.Y);
					rtParentArea.Size = new SizeF(rtParentArea.Width, rtParentArea.Height + ptResizeOffset.Y);
					rtCalcRegion.Location = m_pDocument.ThroughSnap(rtParentArea.Location);
					rtCalcRegion = new RectangleF (rtParentArea.Left, rtCalcRegion.Y, rtParentArea.Width, rtParentArea.Bottom - rtCalcRegion.Y);
					break;
				// 아래쪽은 이동 포인트가 없고 크기만 변화한다/
				case ItiEnumResize.resizeBottom : 
					rtParentArea = rtOldRegion;
					rtParentArea.Size = new SizeF(rtParentArea.Width, rtParentArea.Height + ptMoveOffset.Y);
					rtCalcRegion.Location = m_pDocument.ThroughSnap(new PointF(rtParentArea.Left, rtParentArea.Bottom));
					rtCalcRegion = new RectangleF (rtParentArea.Location, new SizeF (rtParentArea.Width, rtCalcRegion.Y - rtParentArea.Top));
					break;
				// 왼쪽은 X축, 폭에 대한 조작
				case ItiEnumResize.resizeLeft : 
					rtParentArea = rtOldRegion;
					rtParentArea.Location = new PointF(rtParentArea.Location.X + ptMoveOffset.X, rtParentArea.Location.Y);
					rtParentArea.Size = new SizeF(rtParentArea.Width + ptResizeOffset.X, rtParentArea.Height);
					rtCalcRegion.Location = m_pDocument.ThroughSnap(rtParentArea.Location);
					rtCalcRegion = new RectangleF(rtCalcRegion.X, rtParentArea.Top,  rtParentArea.Right - rtCalcRegion.X , rtParentArea.Height); 
					break;
				// 오른쪽은 이동 포인트가 없고 크기만 변화한다
				case ItiEnumResize.resizeRight : 
					rtParentArea = rtOldRegion;
					rtParentArea.Size = new SizeF(rtParentArea.Width + ptMoveOffset.X, rtParentArea.Height);
					rtCalcRegion.Location = m_pDocument.ThroughSnap(new PointF(rtParentArea.Right, rtParentArea.Top));
					rtCalcRegion = new RectangleF(rtParentArea.Location, new SizeF(rtCalcRegion.X - rtParentArea.Left , rtParentArea.Height)); 
					break;
				
                default:
					// 이곳을 통과했다는 말은 이동하였다는 뜻이다.
					// default에서 쉬프트에 대한 처리를 하지 않으면 mouse down-up 이동시 x방향이동 따로 y방향 이동때따로 원점으로 이동하는 문제가 발생
					rtParentArea = rtOldRegion;
					// Shift is tested as a mask here, so Shift held with other modifiers still
					// constrains the move. The proportional resize above needs Shift alone.
					if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
					{                        
						ptMoveOffset.X = (Math.Abs(ptMoveOffset.X) > Math.Abs(ptMoveOffset.Y)) ?  ptMoveOffset.X : 0;
						ptMoveOffset.Y = (Math.Abs(ptMoveOffset.Y) > Math.Abs(ptMoveOffset.X)) ?  ptMoveOffset.Y : 0;
					}
					rtCalcRegion = rtParentArea;  
					rtCalcRegion.Offset(ptMoveOffset);
					break;
			}

			// Width or height goes negative when an edge is dragged past the opposite one. Min and
			// Abs turn the result back into a rectangle with positive size.
			Region = new RectangleF(Math.Min(rtCalcRegion.Left	,rtCalcRegion.Right),
									Math.Min(rtCalcRegion.Top	,rtCalcRegion.Bottom), 
									Math.Abs(rtCalcRegion.Width),
									Math.Abs(rtCalcRegion.Height));
			return ;
		}

		// 움직인 상태 그대로 둠
		internal virtual void EndResize()
		{
			// Clearing the snapshot makes the next Resize call take a fresh one from the current
			// Region.
			rtOldRegion = new RectangleF();			// 클리어
		}

		// 원래 위치로 복원
		internal virtual void CancelResize()
		{
			// An empty snapshot means no drag has started, so there is nothing to restore.
			if (rtOldRegion.Location.IsEmpty == true && rtOldRegion.Size.IsEmpty == true)
			{
				return ;
			}

			Region = rtOldRegion;
			rtOldRegion = new RectangleF();
		}
		#endregion
    }

}
