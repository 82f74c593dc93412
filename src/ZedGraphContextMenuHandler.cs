/*
 * Builds a right-click menu for a ZedGraph chart and turns each menu click into an event for the
 * chart's owner to act on. Labels are chosen in Chinese or English from Parameter.comboboxStyle
 * when the menu is built. Two handlers capture the active window by sending Alt+Print Screen and
 * reading the bitmap from the clipboard. One saves the capture through a file dialog; the other
 * saves it to a fixed file and puts that file on the clipboard from a separate STA thread. The
 * class also keeps the current zoom, marker and rider modes, which the mode handlers update before
 * raising their events.
 */
using System;
using ZedGraph;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace OscilloscopeLibrary
{
    using System.IO;
    using Microsoft.Win32;
    using FenreRelCommunications;
    using FenreRelServoForUserTools;

    internal class ZedGraphContextMenuHandler
    {
        /// <summary>
        /// The zoom event carries the axis text XY, X or Y, while the marker and rider events carry
        /// the enum name of the new choice.
        /// </summary>
        public event SimpleEvent ZommModeChangedEvent;
        public event SimpleEvent MeasureEvent;
        public event SimpleEvent UndoZoomEvent;
        public event SimpleEvent ResetGraphEvent;
        public event SimpleEvent ConnectedXEvent;
        public event SimpleEvent SeeAllEvent;
        public event SimpleEvent PropertiesEvent;
        public event SimpleEvent SetMarkerEvent;
        public event SimpleEvent ZoomToMerkersEvent;
        public event SimpleEvent SetRidersEvent;
        public event SimpleEvent CopyChartImageEvent;
        public event SimpleEvent CopyAllChartsImageEvent;
        public event SimpleEvent ResetMarkersPositionEvent;
        public event SimpleEvent ResetRidersPositionEvent;
        
        /// <summary>
        /// These fields hold the current menu state; the marker and rider handlers below return
        /// early when asked to choose the option that is already set, so their events fire only on
        /// a change.
        /// </summary>
        private ZoomMode m_ZoomMode;
        private GraphMarkersType m_GraphMarkersType;
        private GraphRidersType m_GraphRidersType;


        
        /// <summary>
        /// Labels and the presence of the Properties item are fixed when this runs, so a change to
        /// Parameter.comboboxStyle or IsPropertiesEnabled shows only after the menu is built again.
        /// </summary>
        public void BuildContextMenu(ZedGraph.ZedGraphControl zedGraphControl1,System.Windows.Forms.ContextMenuStrip menuStrip)
        {
            // Clearing keeps a rebuild from adding every item a second time.
            menuStrip.Items.Clear();	//先清楚右键菜单
            //###########
            ToolStripMenuItem resetGraphmenu = new ToolStripMenuItem();
            resetGraphmenu.Name = "reset_graph";
            resetGraphmenu.Tag = "reset_graph";
			if (Parameter.comboboxStyle == false)
			{
				resetGraphmenu.Text = "复位";
			}
			else
			{
				resetGraphmenu.Text = "Reset";
			}
            // Reset only raises ResetGraphEvent; the graph itself is changed by subscribers.
            resetGraphmenu.Click += ContextMenu_ResetGraph;
            menuStrip.Items.Add(resetGraphmenu);

            ToolStripMenuItem picgraphmenu = new ToolStripMenuItem();
            picgraphmenu.Name = "PIC_graph";
            picgraphmenu.Tag = "PIC_graph";
			if (Parameter.comboboxStyle == false)
			{
				picgraphmenu.Text = "图片另存为";
			}
			else
			{
				picgraphmenu.Text = "Save Image As";
			}
            // Of the handlers in this class, only these three, Connected X and Properties are
            // attached to menu items; the zoom, marker and rider handlers are never added here.
            picgraphmenu.Click += PIC;
            menuStrip.Items.Add(picgraphmenu);
            //##########
            ToolStripMenuItem Copy_pic_menu = new ToolStripMenuItem();
            Copy_pic_menu.Name = "test";
            Copy_pic_menu.Tag = "test";
			if (Parameter.comboboxStyle == false)
			{
				Copy_pic_menu.Text = "复制图片";
			}
			else
			{
				Copy_pic_menu.Text = "Copy Image";
			}
            // test_t saves the capture to a file and puts that file on the clipboard, not the
            // bitmap.
            Copy_pic_menu.Click += test_t;
            menuStrip.Items.Add(Copy_pic_menu);
            //##########
            // Toggles this chart's X link; the (C) label shows it is on.
            ToolStripMenuItem connectedXmenu = new ToolStripMenuItem();
            connectedXmenu.Name = "connected_x";
            connectedXmenu.Tag = "connected_x";
            connectedXmenu.Text = Parameter.comboboxStyle == false ? "X轴联动" : "Connected X";
            connectedXmenu.Click += ContextMenu_ConnectedX;
            menuStrip.Items.Add(connectedXmenu);
            //##########
            // The Properties item is offered only on charts whose properties may be changed.
            if (IsPropertiesEnabled)
            {
                ToolStripMenuItem propertiesmenu = new ToolStripMenuItem();
                propertiesmenu.Name = "properties";
                propertiesmenu.Tag = "properties";
                propertiesmenu.Text = Parameter.comboboxStyle == false ? "属性" : "Properties";
                propertiesmenu.Click += ContextMenu_Properties;
                menuStrip.Items.Add(propertiesmenu);
            }
        }

		  //#####
		  protected void test_t(object sender, EventArgs e)
        {
            // Alt+Print Screen makes Windows copy the active window to the clipboard, and SendWait
            // waits for the sent keys to be processed before the bitmap is read below.
            System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
		    System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
            System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 


            // With no bitmap on the clipboard at this point there is nothing to copy.
            System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.Bitmap);
            if (bitmap == null)
                return;
			// The path is relative, so the file lands under the current working directory and
			// every copy reuses the same name.
			string file = "FenreRelServoDriver\\test.jpg";
            // The file's relative folder is made under the working directory when it is missing,
            // as Save needs it.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            // The image is written as JPEG, and the bitmap is disposed after saving because only
            // the file is used from here on.
            bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
            bitmap.Dispose();
            // Clipboard access needs an STA thread, hence SetApartmentState before Start. The new
            // thread waits 500 ms and shows the success box, and because that box blocks the
            // thread, the file reaches the clipboard only after the user closes it.
            Thread t=new Thread(()=> 
            { 
                Thread.Sleep(500);
				if (Parameter.comboboxStyle == false)
				{
					MessageBox.Show("复制图片成功！", "提示");
				}
				else
				{
					MessageBox.Show("Image copied successfully！", "Tips");
				}
                CopyToClipboard(file, false);                
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
			
        }
        public void Copy_thread()
        {
        }
        //##
        public static void CopyToClipboard(string files, bool cut)
        {
            // A null path leaves the clipboard unchanged.
            if (files == null)
                return;

            // Places the path on the clipboard in FileDrop format, so pasting in a file window
            // copies the file rather than the image. FileDrop holds a list of full paths.
            IDataObject data = new DataObject(DataFormats.FileDrop, new string[] { Path.GetFullPath(files) });
            System.IO.MemoryStream dropEffect = new System.IO.MemoryStream(4);
            byte[] moveEffect = new byte[] { 0x02, 0x00, 0x00, 0x00 }; //move   0x02  
            byte[] copyEffect = new byte[] { 0x05, 0x00, 0x00, 0x00 }; //复制文件 0x05  
            // When cut is true the moveEffect bytes go into the PreferredDropEffect stream,
            // otherwise the copyEffect bytes; a file paste reads this stream to decide between
            // moving and copying, and test_t passes false.
            if (cut)
                dropEffect.Write(moveEffect, 0, moveEffect.Length);
            else
                dropEffect.Write(copyEffect, 0, copyEffect.Length);
            data.SetData("PreferredDropEffect", dropEffect);
            try //可能出错,亲测不影响使用  
            {
                // The data is copied onto the clipboard, so it stays after the calling thread
                // ends; the empty catch ignores clipboard failures.
                Clipboard.SetDataObject(data, true);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Captures the window the same way as test_t, but saves the bitmap wherever the user
        /// chooses in a save dialog.
        /// </summary>
        protected void PIC(object sender, EventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
		    System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
            System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 
			System.Windows.Forms.SendKeys.SendWait("%{PRTSC}"); //发送键盘截屏命令及alt + prt键 


            System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.Bitmap);
            if (bitmap == null)
                return;
            // This is the WPF SaveFileDialog from Microsoft.Win32, whose ShowDialog returns a
            // nullable bool, so comparing with true treats a cancelled or closed dialog as no
            // save.
            Microsoft.Win32.SaveFileDialog savefile = new Microsoft.Win32.SaveFileDialog();
            savefile.DefaultExt = ".jpeg";
            savefile.Filter = "all | *.*";
            if (savefile.ShowDialog() == true)
            {
                // The file is written as JPEG whatever extension the user types; DefaultExt only
                // adds .jpeg when the name has none.
                bitmap.Save(savefile.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                bitmap.Dispose();
            }
        }
        //##
        protected void ContextMenu_ZoomXY(object sender, EventArgs e)
        {
            // Unlike the marker and rider handlers, the zoom handlers raise the event even when
            // the mode is already the same.
            m_ZoomMode = ZoomMode.XY;
            if(ZommModeChangedEvent != null)
            {
                ZommModeChangedEvent(this, new FenreRelSimpleEventArgs("XY"));
            }
        }
        //#####
        public ZedGraphContextMenuHandler()
        {
        }
        //#####
        public GraphMarkersType MarkersType
        {
            get
            {
                // Assigning through MarkersType raises no event, and the marker handlers then
                // compare against the new value, so choosing that same option afterwards does
                // nothing.
                return m_GraphMarkersType;
            }
            set
            {
                m_GraphMarkersType = value;
            }
        }
        //#####
        public GraphRidersType RidersType
        {
            get
            {
                // As with MarkersType, assigning here raises no SetRidersEvent but changes what
                // the rider handlers compare against.
                return m_GraphRidersType;
            }
            set
            {
                m_GraphRidersType = value;
            }
        }
        //#########
        protected void ContextMenu_ZoomX(object sender, EventArgs e)
        {
            m_ZoomMode = ZoomMode.X;
            if (ZommModeChangedEvent != null)
            {
                ZommModeChangedEvent(this, new FenreRelSimpleEventArgs("X"));
            }
        }
        //#########
        protected void ContextMenu_ZoomY(object sender, EventArgs e)
        {
            m_ZoomMode = ZoomMode.Y;
            if (ZommModeChangedEvent != null)
            {
                ZommModeChangedEvent(this, new FenreRelSimpleEventArgs("Y"));
            }
        }
        //#####
        public ZoomMode ContextMenuZoomMode
        {
            get
            {
                return m_ZoomMode;
            }
            set
            {
                // Setting the zoom mode here raises no ZommModeChangedEvent.
                m_ZoomMode = value;
            }
        }
        //#####
        protected void ContextMenu_Measure(object sender, EventArgs e)
        {
            if (MeasureEvent != null)
            {
                MeasureEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        protected void ContextMenu_ConnectedX(object sender, EventArgs e)
        {
            // Raises the event with no text; this class keeps no field for whether X is linked, so
            // subscribers track it.
            if (ConnectedXEvent != null)
            {
                ConnectedXEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        protected void ContextMenu_UndoZoom(object sender, EventArgs e)
        {
            if (UndoZoomEvent != null)
            {
                UndoZoomEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        protected void ContextMenu_ResetGraph(object sender, EventArgs e)
        {
            if (ResetGraphEvent != null)
            {
                ResetGraphEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        protected void ContextMenu_SeeAllX(object sender, EventArgs e)
        {
            if (SeeAllEvent != null)
            {
                // SeeAll uses one event for both axes, and the text X or Y tells subscribers which
                // one.
                SeeAllEvent(this, new FenreRelSimpleEventArgs("X"));
            }
        }
        //#####
        protected void ContextMenu_SeeAllY(object sender, EventArgs e)
        {
            if (SeeAllEvent != null)
            {
                SeeAllEvent(this, new FenreRelSimpleEventArgs("Y"));
            }
        }

        protected void ContextMenu_Properties(object sender, EventArgs e)
        {
            if (PropertiesEvent != null)
            {
                PropertiesEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        /// <summary>
        /// Within this class only BuildContextMenu reads it. As an auto-property it starts false,
        /// so the Properties item is left out unless this is set before building.
        /// </summary>
        public bool IsPropertiesEnabled
        {
            get;
            set;
        }
        //#####
        protected void ContextMenu_DontShowMarkers(object sender, EventArgs e)
        {
            if (m_GraphMarkersType == GraphMarkersType.None)
            {
                return;
            }
            m_GraphMarkersType = GraphMarkersType.None;
            if (SetMarkerEvent != null)
            {
                // The event text is the enum name from ToString, here None, which subscribers can
                // parse back into GraphMarkersType.
                SetMarkerEvent(this, new FenreRelSimpleEventArgs(GraphMarkersType.None.ToString()));
            }
        }
        //#####
        protected void ContextMenu_ShowVerticalMarkers(object sender, EventArgs e)
        {
            if (m_GraphMarkersType == GraphMarkersType.Vertical)
            {
                return;
            } 
            m_GraphMarkersType = GraphMarkersType.Vertical;
            if (SetMarkerEvent != null)
            {
                // Sends Vertical as the enum name, following the same change-only rule as the None
                // handler.
                SetMarkerEvent(this, new FenreRelSimpleEventArgs(GraphMarkersType.Vertical.ToString()));
            }
        }
        //#####
        protected void ContextMenu_ShowHorizontalMarkers(object sender, EventArgs e)
        {
            if (m_GraphMarkersType == GraphMarkersType.Horizontal)
            {
                return;
            }
            m_GraphMarkersType = GraphMarkersType.Horizontal;
            if (SetMarkerEvent != null)
            {
                SetMarkerEvent(this, new FenreRelSimpleEventArgs(GraphMarkersType.Horizontal.ToString()));
            }
        }
        //#####
        protected void ContextMenu_ResetMarkersPosition(object sender, EventArgs e)
        {
            // Reset and zoom-to-markers requests carry no text and leave m_GraphMarkersType
            // unchanged.
            if (ResetMarkersPositionEvent != null)
            {
                ResetMarkersPositionEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        protected void ContextMenu_ZoomToMarkers(object sender, EventArgs e)
        {
            if (ZoomToMerkersEvent != null)
            {
                ZoomToMerkersEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        protected void ContextMenu_DontShowRiders(object sender, EventArgs e)
        {
            // Rider handlers follow the marker pattern on m_GraphRidersType and send None,
            // Independent or Connected as the text.
            if (m_GraphRidersType == GraphRidersType.None)
            {
                return;
            }
            m_GraphRidersType = GraphRidersType.None;
            if (SetRidersEvent != null)
            {
                SetRidersEvent(this, new FenreRelSimpleEventArgs(GraphRidersType.None.ToString()));
            }
        }
        //#####
        protected void ContextMenu_ShowIndependentRiders(object sender, EventArgs e)
        {
            if (m_GraphRidersType == GraphRidersType.Independent)
            {
                return;
            }
            m_GraphRidersType = GraphRidersType.Independent;
            if (SetRidersEvent != null)
            {
                SetRidersEvent(this, new FenreRelSimpleEventArgs(GraphRidersType.Independent.ToString()));
            }
        }
        //#####
        protected void ContextMenu_ShowConnectedRiders(object sender, EventArgs e)
        {
            if (m_GraphRidersType == GraphRidersType.Connected)
            {
                return;
            }
            m_GraphRidersType = GraphRidersType.Connected;
            if (SetRidersEvent != null)
            {
                SetRidersEvent(this, new FenreRelSimpleEventArgs(GraphRidersType.Connected.ToString()));
            }
        }
        //#####
        protected void ContextMenu_ResetRidersPosition(object sender, EventArgs e)
        {
            if (ResetRidersPositionEvent != null)
            {
                ResetRidersPositionEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        protected void ContextMenu_CopyChartImage(object sender, EventArgs e)
        {
            // Only raises CopyChartImageEvent; copying the single chart's image is done by
            // subscribers.
            if (CopyChartImageEvent != null)
            {
                CopyChartImageEvent(this, new FenreRelSimpleEventArgs(GraphRidersType.Connected.ToString()));
            }
        }
        //#####
        protected void ContextMenu_CopyAllChartsImage(object sender, EventArgs e)
        {
            // Raises CopyAllChartsImageEvent for subscribers to copy every chart's image.
            if (CopyAllChartsImageEvent != null)
            {
                CopyAllChartsImageEvent(this, new FenreRelSimpleEventArgs(GraphRidersType.Connected.ToString()));
            }
        }
    }
}
