/*
 * Draws and edits a workflow graph on a WinForms panel. Items are shapes placed in world
 * coordinates, and each link joins a parent item to a child through a chain of vertical and
 * horizontal segments; a palette strip on the left supplies new items. The mouse handlers form a
 * small state machine: flags set on press pick one action (rubber-band selecting, dragging items,
 * dragging a segment, creating from the palette, connecting, or right-button scrolling), moves
 * advance it and the release resolves it. Changes only set bUpdated; a shared timer running about
 * 30 times a second then invalidates the panel, and Canvas_Paint recomputes reachability before
 * drawing links, items, property panels, the selection box, the legend and the palette in that
 * order. Saving and loading go through Item, Link, SQLClient and OutlookClient, and bNoRefresh
 * holds off RefreshData while a modal dialog is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WorkflowManager.Items;
using WorkflowManager.Forms;

namespace WorkflowManager
{
    /// <summary>
    /// Every item position uses one mapping from world to screen: screen = (world + pView) * dZoom,
    /// and screen / dZoom - pView gives back the world point. Palette items skip this mapping and
    /// store screen positions directly.
    /// </summary>
    public class Canvas : Panel
    {
        /// <summary>
        /// Kind of source the canvas shows. RefreshData picks its loader from it, and File also
        /// enables the add-to-file prompts and menu entries. None has no loader case, so a hard
        /// refresh then loads nothing.
        /// </summary>
        public enum WorkflowType
        {
            File,
            Profile,
            Template,
            None
        }
        /// <summary>
        /// Bit flags, so ViewFilters can hold any mix of them. An item's FilterState is one value,
        /// and the item is shown when that value's bit is set in ViewFilters (HasFlag). The same
        /// value picks the fill colour in DrawItem and seeds reachability for File workflows.
        /// </summary>
        public enum FilterType
        {
            Current = 1,
            Completed = 2,
            Potential = 4,
            Unreachable = 8,
            ForceView = 16
        }

        public static SolidBrush ITEM_FILL_STANDARD = new SolidBrush(Color.White);
        public static SolidBrush ITEM_FILL_ADDED = new SolidBrush(Color.LightBlue);
        public static SolidBrush ITEM_FILL_COMPLETED = new SolidBrush(Color.LightGreen);
        public static SolidBrush ITEM_FILL_UNREACHABLE = new SolidBrush(Color.Yellow);
        /// <summary>
        /// Alpha (0 to 255) of the black "selected" and white "hover" overlays painted over an
        /// item's fill; 96 leaves the fill colour visible underneath.
        /// </summary>
        public static int HIGHLIGHT_ALPHA = 96;
        public static SolidBrush ITEM_HIGHLIGHT_SELECTED = new SolidBrush(Color.FromArgb(HIGHLIGHT_ALPHA, Color.Black));
        public static SolidBrush ITEM_HIGHLIGHT_HOVER = new SolidBrush(Color.FromArgb(HIGHLIGHT_ALPHA, Color.White));
        public static Brush PALETTE_FILL = new SolidBrush(Color.LightSteelBlue);
        public static Pen PALETTE_LINE = new Pen(Color.Black);
        public static Brush LEGEND_FILL = new SolidBrush(Color.LightSteelBlue);
        public static Pen LEGEND_OUTLINE = new Pen(Color.Black);
        /// <summary>
        /// Height of one legend swatch; the legend bar is two of these tall.
        /// </summary>
        public static int LEGEND_ITEM_HEIGHT = 17;
        public static Brush ITEM_LABEL_FILL = new SolidBrush(Color.FromArgb(192, Color.White));
        public static Brush PROPERTIES_FILL = new SolidBrush(Color.FromArgb(192, Color.White));
        /// <summary>
        /// Width of the property panel and the height used when wrapping text; the drawn panel's
        /// height is worked out from its rows instead.
        /// </summary>
        public static Size PROPERTIES_SIZE = new Size(300, 300);
        public static Pen PROPERTIES_BORDER = new Pen(Color.Black);
        public static Brush SELECTION_FILL = new SolidBrush(Color.FromArgb(128, Color.LightBlue));
        public static Pen SELECTION_LINE = new Pen(Color.FromArgb(192, Color.DarkBlue));
        public static Pen ITEM_OUTLINE_NORMAL = new Pen(Color.Black, 1.0f);
        /// <summary>
        /// Starts out the same as the normal outline. The constructor turns it into a dash of 4 on
        /// and 4 off, and DrawItem uses it only for Automatic items.
        /// </summary>
        public static Pen ITEM_OUTLINE_AUTO = new Pen(Color.Black, 1.0f);
        /// <summary>
        /// Every item occupies this box centred on its Location, so bounds, hit tests and the union
        /// in GetItemBounds(items) all assume one size. The palette is ITEM_SIZE.Width plus two
        /// ITEM_PALETTE_SPACE.Width wide, 60 + 2 * 15 = 90 pixels, and clicks and drops at x ≤ 90
        /// count as the palette.
        /// </summary>
        public static Size ITEM_SIZE = new Size(60, 60);
        public static Size ITEM_PALETTE_SPACE = new Size(15, 25);
        /// <summary>
        /// Gap in pixels between an item's bottom edge and its label.
        /// </summary>
        public static int STR_OFFSET = 2;
        public static Pen LINE_STANDARD = new Pen(Color.Black);
        public static Pen LINE_TRUE = new Pen(Color.Green);
        public static Pen LINE_FALSE = new Pen(Color.Red);
        public static Pen LINE_ENTRY = new Pen(Color.Blue);
        /// <summary>
        /// Segment widths in DrawLink: 3 normally, 5 for every segment of a hovered link or of a
        /// link leaving the hovered item, and 7 for the hovered segment itself.
        /// </summary>
        public static int LINE_STANDARD_WIDTH = 3;
        public static int LINK_HOVER_WIDTH = 5;
        public static int LINE_HOVER_WIDTH = 7;
        public static int LINE_SPLIT_LENGTH = 40;
        public static int MIN_LINE_LENGTH = 10;
        /// <summary>
        /// Distance in world units below which a dragged item snaps its X or Y to a stored position
        /// in PauseHoriz or PauseVert.
        /// </summary>
        public static int ITEM_SNAP_DISTANCE = 10;
        /// <summary>
        /// Entry marker for Profile and Template entry items: a line from 30 pixels above the
        /// item's top edge down to that edge, ending in a small triangle.
        /// </summary>
        public static Point LINE_ENTRY_OFFSET = new Point(0, -30);
        public static Font ITEM_FONT = new Font("Tahoma", 10.0f);
        public static SolidBrush ITEM_FONT_BRUSH = new SolidBrush(Color.Black);

        /// <summary>
        /// Where True and False links leave their parent: True links start this far left of and
        /// below the centre, False links this far right and below. Automatic parents use a
        /// horizontal offset of 10 instead of 20.
        /// </summary>
        private static Size TRUEFALSE_OFFSET = new Size(20, 20);
        private static Size TRUEFALSE_AUTO_OFFSET = new Size(10, 20);

        /// <summary>
        /// DrawLink and GetLinkLineBounds both use this, so a drawn path and its hit boxes start
        /// from the same point.
        /// </summary>
        public static Size GetLinkOffset(ItemType Type)
        {
            switch (Type)
            {
                default:
                    return TRUEFALSE_OFFSET;
                case ItemType.Automatic:
                    return TRUEFALSE_AUTO_OFFSET;
            }
        }

        /// <summary>
        /// Sets the repaint rate: the constructor sets the shared timer interval to 1000 / 30 = 33
        /// ms.
        /// </summary>
        public static int FRAME_RATE = 30;
        /// <summary>
        /// One static timer serves every Canvas. Each instance adds its own Tick handler in the
        /// constructor and removes it in Dispose.
        /// </summary>
        public static Timer FRAME_TIMER = new Timer();
        public static bool SHOW_LABELS = true;
        /// <summary>
        /// Property panel mode read by Canvas_Paint. 1 shows the hovered item's panel after
        /// PROPERTIES_DELAY, 2 shows a panel for each selected item and 3 shows one for every
        /// visible item; any other value shows none.
        /// </summary>
        public static byte SHOW_PROPERTIES_TYPE = 1;
        /// <summary>
        /// Milliseconds the mouse must rest on an item before PROP_TIMER turns its panel on in mode
        /// 1.
        /// </summary>
        public static int PROPERTIES_DELAY = 500;
        public static bool HIDE_UNREACHABLE = false;
        public static int MOVE_AMOUNT = 50;

        /// <summary>
        /// Pixels the cursor must travel with the right button held before a press becomes a
        /// scroll. A shorter movement lets the release open a context menu instead.
        /// </summary>
        private static double SCROLL_THRESHOLD = 4.0;
        /// <summary>
        /// Step added or removed by ZoomIn and ZoomOut; SetZoom rounds the result to two decimals.
        /// </summary>
        public static double ZOOM_RATE = 0.05;

        /// <summary>
        /// Set around modal dialogs and message boxes. RefreshData returns early while it is true,
        /// so Items and Links are not reloaded while an item is being edited or a choice confirmed.
        /// </summary>
        private bool bNoRefresh = false;

        public event System.EventHandler ZoomChanged;

        /// <summary>
        /// Scale from world units to screen pixels; 1.0 means one pixel per unit.
        /// </summary>
        private double _dZoom = 1.0;
        public double dZoom
        {
            get { return _dZoom; }
            // Every assignment raises ZoomChanged, even when the value has not changed. SetZoom(0)
            // assigns twice, first 1 and then the fitted value, so listeners see two events.
            set
            {
                _dZoom = value;
                if (ZoomChanged != null)
                    ZoomChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Snap targets filled on a left press. PauseHoriz holds X values and PauseVert holds Y
        /// values of every item, plus segment positions when a segment is grabbed. MouseUp clears
        /// both lists.
        /// </summary>
        private List<int> PauseHoriz = new List<int>();
        private List<int> PauseVert = new List<int>();

        /// <summary>
        /// wfID holds the file code, profile type or template ID of the workflow shown. For
        /// Template it must parse as an int in RefreshData.
        /// </summary>
        public WorkflowType wfType;
        public string wfID;

        /// <summary>
        /// Items and Links make up the graph, and SelectedItems is a subset of Items. Palette holds
        /// the six template shapes drawn in the left strip, in screen coordinates.
        /// </summary>
        public ItemCollection Items = new ItemCollection();
        public ItemCollection SelectedItems = new ItemCollection();
        public List<Link> Links = new List<Link>();
        public ItemCollection Palette = new ItemCollection();

        /// <summary>
        /// PItem is the hovered item from the previous MouseMove. Comparing it with CItem restarts
        /// the properties timer only when the hover moves to a different item.
        /// </summary>
        private Item PItem;
        /// <summary>
        /// Item under the cursor, found in MouseMove while no left drag or scroll is in progress.
        /// Presses and menus act on it, and palette creation also points it at the new item.
        /// </summary>
        private Item CItem;
        /// <summary>
        /// Segment under the cursor when no item is hovered; presses and right-clicks act on its
        /// link.
        /// </summary>
        private LinkLine CLine;
        /// <summary>
        /// Set on a left press. It tells MouseMove to drag instead of hover-testing, and the flags
        /// after it record which drag is in progress.
        /// </summary>
        private bool bLeftDown = false;
        private bool bSelectingItems = false;
        private bool bMovingItems = false;
        private bool bMovingLines = false;
        /// <summary>
        /// A right press first sets bInitScrolling. It becomes bScrolling only after the cursor
        /// travels more than SCROLL_THRESHOLD, so a right-click without movement still opens a
        /// menu.
        /// </summary>
        private bool bInitScrolling = false;
        private bool bScrolling = false;
        /// <summary>
        /// pScrollStart is pView at the moment of the press; pInitScrollStart is the press point
        /// used for the threshold test.
        /// </summary>
        private Point pScrollStart;
        private Point pInitScrollStart;
        /// <summary>
        /// Parent of the link started from "Connect to Item"; the next left click on an item
        /// completes the link. While it is set, Paint draws a rubber line from it to the cursor.
        /// </summary>
        private Item ConnectingItem = null;
        /// <summary>
        /// Item dragged out of the palette. It is already in Items, and MouseUp either keeps it
        /// after the prompts and properties dialog or removes it.
        /// </summary>
        private Item CreatingItem = null;
        private Point pMouseStart = new Point(0, 0);
        /// <summary>
        /// World units, added before scaling: an item at world (100, 50) with pView (20, 10) and
        /// dZoom 2 is drawn centred at (240, 120).
        /// </summary>
        private Point pView = new Point(0, 0);
        /// <summary>
        /// Last cursor position in screen pixels. SetZoom zooms about it and Paint ends the
        /// connecting rubber line there.
        /// </summary>
        private Point pMouseLocation = new Point(0, 0);
        /// <summary>
        /// Screen point where a context menu was last opened; ImportTemplateItems centres imported
        /// items on it.
        /// </summary>
        private Point pMenuLocation = new Point(0, 0);
        /// <summary>
        /// Rubber-band rectangle in screen pixels. Each move rebuilds it from the press point and
        /// the cursor, so its width and height stay positive.
        /// </summary>
        private Rectangle rSelectBounds = new Rectangle();
        /// <summary>
        /// Filled by DetermineReachable; every item missing from it gets PathUnreachable set.
        /// </summary>
        private ItemCollection ReachableItems = new ItemCollection();
        /// <summary>
        /// Created only outside design mode; the mouse handlers call Start and Stop on it.
        /// </summary>
        public Timer PROP_TIMER;
        public bool bShowLegend = false;
        private bool bShowLabels = true;
        /// <summary>
        /// Read once per instance at construction, so a later change to SHOW_PROPERTIES_TYPE does
        /// not change this starting value.
        /// </summary>
        private bool bPropertiesOn = (SHOW_PROPERTIES_TYPE == 2);

        /// <summary>
        /// Dirty flag. It is set wherever the drawing changes, and FRAME_TIMER_Tick reads and
        /// clears it, invalidating the panel only when it is true.
        /// </summary>
        public bool bUpdated = true;
        /// <summary>
        /// All five bits are set, so every item and link is shown until SetViewFilters narrows the
        /// set.
        /// </summary>
        public FilterType ViewFilters = FilterType.Current | FilterType.Completed | FilterType.Potential | FilterType.Unreachable | FilterType.ForceView;

        public Canvas()
        {
            InitializeComponent();

            // Create the palette items
            ItemType[] Types = new ItemType[] {
                ItemType.Basic,
                ItemType.Input,
                ItemType.Document,
                ItemType.Question,
                ItemType.Comparison,
                ItemType.Automatic
            };
            // Palette items sit in a column at screen X = 30 + 15 = 45, with Y = 45 + i * 85, so
            // the third shape (i = 2) is centred at (45, 215). Their Subject is the type name,
            // which DrawItem shows as the label.
            for (int i = 0; i < Types.Length; i++)
            {
                this.Palette.Add(new Item(Types[i], this));
                this.Palette[i].Location = new Point(ITEM_SIZE.Width / 2 + ITEM_PALETTE_SPACE.Width,
                                                     ITEM_SIZE.Height / 2 + ITEM_PALETTE_SPACE.Width + i * (ITEM_SIZE.Height + ITEM_PALETTE_SPACE.Height));
                this.Palette[i].Subject = Palette[i].Type.ToString();
            }

            // Timers and double buffering are set up only outside design mode; double buffering
            // stops the 33 ms repaints from flickering.
            if (!DesignMode)
            {
                DoubleBuffered = true;
                FRAME_TIMER.Interval = 1000 / FRAME_RATE;
                FRAME_TIMER.Start();
                FRAME_TIMER.Tick += new EventHandler(FRAME_TIMER_Tick);

                PROP_TIMER = new Timer();
                PROP_TIMER.Interval = PROPERTIES_DELAY;
                PROP_TIMER.Tick += new EventHandler(PROP_TIMER_Tick);
            }
            // These lines change the shared static pen, so every Canvas constructor applies the
            // same dash settings again.
            ITEM_OUTLINE_AUTO.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            ITEM_OUTLINE_AUTO.DashPattern = new float[] { 4, 4 };

            // The hidden scroll bars are laid out right of the 90-pixel palette, the horizontal
            // one along the bottom and the vertical one along the right. Canvas_SizeChanged
            // repeats this on resize.
            hScrollBar1.Location = new Point(ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2 + 1, ClientSize.Height - hScrollBar1.Height);
            hScrollBar1.Width = ClientSize.Width - (ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2 + 1) - vScrollBar1.Width;
            vScrollBar1.Location = new Point(ClientSize.Width - vScrollBar1.Width, 0);
            vScrollBar1.Height = ClientSize.Height - hScrollBar1.Height;
        }

        public void CentreView()
        {
            Point pCentre = GetCentrePoint(Items);
            // pView is chosen so the centre of the visible items lands halfway between the palette
            // edge (x = 90) and the client's right side. With a client 500 pixels wide, zoom 1 and
            // a centre at x = 200: (500 + 90) / 2 = 295, so pView.X = 95 and the centre draws at
            // (200 + 95) * 1 = 295.
            this.pView.X = (int)((ClientSize.Width + (ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2)) / 2 / dZoom) - pCentre.X;
            this.pView.Y = (int)((ClientSize.Height) / 2 / dZoom) - pCentre.Y;
            this.bUpdated = true;
        }

        /// <summary>
        /// Writes every item and every link through their own save methods, passing 0 and false.
        /// The template save in cmItem_ItemClicked passes a template ID and true instead.
        /// </summary>
        public void SaveLayout()
        {
            foreach (Item item in Items)
            {
                item.SaveItem(0);
            }
            foreach (Link link in Links)
            {
                link.SaveLink(false);
            }
        }

        /// <summary>
        /// Deletes each selected item together with every link that has it as parent or child.
        /// Matching links are collected first because Links cannot be changed while it is being
        /// enumerated. Their rows are deleted with the items, so a reload brings none of them back.
        /// </summary>
        public void DeleteSelected()
        {
            if (SelectedItems.Count > 0)
            {
                // With 3 items selected the prompt ends in "3 items?"; with one it ends in "this
                // item?".
                string ms = (SelectedItems.Count > 1 ? (SelectedItems.Count.ToString() + " items?") : "this item?");
                // Held for the whole prompt and deletion.
                bNoRefresh = true;
                if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete " + ms,
                    "Delete item",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Each item is removed from Items before its links are gathered; SelectedItems
                    // itself is not cleared here.
                    foreach (Item item in SelectedItems)
                    {
                        Items.Remove(item);
                        item.DeleteItem();
                        List<Link> removeLinks = new List<Link>();
                        foreach (Link link in Links)
                        {
                            if (link.Parent.Equals(item) || link.Child.Equals(item))
                            {
                                removeLinks.Add(link);
                            }
                        }
                        foreach (Link link in removeLinks)
                        {
                            Links.Remove(link);
                            link.DeleteLink();
                        }
                    }
                    bUpdated = true;
                }
                bNoRefresh = false;
            }
        }

        /// <summary>
        /// Places a group of items, such as a template's, so their combined centre falls where the
        /// canvas menu was opened. Each item is saved, and in File workflows entry items go
        /// straight onto the file. The items are appended to Items only after the loop.
        /// </summary>
        public void ImportTemplateItems(ItemCollection items)
        {
            Point pCentre = GetCentrePoint(items);
            // pMenuLocation is in screen pixels and is not divided by dZoom, so the centre lands
            // exactly on the menu point at zoom 1.0. Example at zoom 1: a menu at (300, 200),
            // pView (10, 0) and a centre of (100, 100) give an offset of (190, 100). The centre
            // moves to (290, 200) and draws at (300, 200).
            Point pOffset = new Point(pMenuLocation.X - pCentre.X - pView.X, pMenuLocation.Y - pCentre.Y - pView.Y);
            foreach (Item item in items)
            {
                item.Location.Offset(pOffset);
                item.SaveItem(0);
                // Only entry items go onto the file, through AddToCurrentFile, which also saves
                // them again with task details.
                if (item.EntryItem && wfType == WorkflowType.File)
                {
                    AddToCurrentFile(item);
                }
            }
            Items.AddRange(items);
        }

        /// <summary>
        /// Note the argument order: this asks whether Descendant can be reached from Ancestor by
        /// following links from parent to child. Visited stops the search from looping forever on
        /// cycles.
        /// </summary>
        public bool IsDescendant(Item Descendant, Item Ancestor)
        {
            ItemCollection Visited = new ItemCollection();
            return CheckDescendant(Ancestor, Descendant, Visited);
        }
        /// <summary>
        /// Depth-first over Links. A direct link from Ancestor to Descendant answers true at once;
        /// otherwise each unvisited child is marked and searched in turn. Each call scans the whole
        /// Links list.
        /// </summary>
        private bool CheckDescendant(Item Ancestor, Item Descendant, ItemCollection Visited)
        {
            foreach (Link link in Links)
            {
                if (link.Parent == Ancestor)
                {
                    if (link.Child == Descendant)
                    {
                        return true;
                    }
                    else if (Visited.Contains(link.Child) == false)
                    {
                        Visited.Add(link.Child);
                        bool found = CheckDescendant(link.Child, Descendant, Visited);
                        if (found)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any link ends at child, meaning the item has at least one incoming link.
        /// </summary>
        public bool HasParent(Item child)
        {
            foreach (Link l in Links)
                if (l.Child == child) return true;
            return false;
        }

        /// <summary>
        /// Returns "&lt;Type&gt; n" for the smallest n ≥ 1 that no item of the same type uses as
        /// its Subject. Each time a match is found, n goes up and the scan restarts: with "Basic 1"
        /// and "Basic 3" present, 1 is taken and 2 is free, so the result is "Basic 2". Items of
        /// other types never block a name.
        /// </summary>
        private string GetNextName(ItemType Type)
        {
            int iCount = 1;
            bool found = true;
            while (found)
            {
                found = false;
                foreach (Item Item in Items)
                {
                    if (Item.Type == Type && Item.Subject == Type.ToString() + " " + iCount.ToString())
                    {
                        found = true;
                        iCount++;
                        break;
                    }
                }
            }
            return Type.ToString() + " " + iCount.ToString();
        }

        /// <summary>
        /// Recomputes PathUnreachable for every item. It runs on every paint, on every mouse
        /// release and after a link is created.
        /// </summary>
        public void DetermineReachable()
        {
            // Reset all PathUnreachable properties to 'false'
            foreach (Item item in Items)
            {
                item.PathUnreachable = false;
            }

            // Build a list of reachable Items
            ReachableItems.Clear();

            // The seeds depend on the workflow type: a File starts from its Current items, while
            // Profiles and Templates start from their entry items. With no seeds, ReachableItems
            // stays empty and every item is marked unreachable.
            if (wfType == WorkflowType.File)
            {
                foreach (Item current in Items)
                {
                    if (current.FilterState == FilterType.Current)
                    {
                        AddToReachable(current, ReachableItems);
                    }
                }
            }
            else
            {
                foreach (Item entry in Items)
                {
                    if (entry.EntryItem)
                    {
                        AddToReachable(entry, ReachableItems);
                    }
                }
            }

            // Determine which Items are reachable from the current ones
            foreach (Item item in Items)
            {
                item.PathUnreachable = !ReachableItems.Contains(item);
            }
        }
        /// <summary>
        /// Depth-first walk along outgoing links. The Contains test doubles as the visited check,
        /// so cycles end. An item whose FilterState is Unreachable is neither added nor walked
        /// through, so items reachable only beyond it stay unreachable.
        /// </summary>
        private void AddToReachable(Item item, ItemCollection ReachableItems)
        {
            if (!ReachableItems.Contains(item) && item.FilterState != FilterType.Unreachable)
            {
                ReachableItems.Add(item);
                foreach (Link link in Links)
                {
                    if (link.Parent == item)
                    {
                        AddToReachable(link.Child, ReachableItems);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the item by IDSeq, makes it the only selection and opens its dialog; nothing
        /// happens when no item has that ID. The break stops at the first match.
        /// </summary>
        public void OpenItemProperties(int ItemID)
        {
            foreach (Item item in Items)
            {
                if (item.IDSeq == ItemID)
                {
                    SelectedItems.Clear();
                    SelectedItems.Add(item);
                    bNoRefresh = true;
                    // Accepting the properties dialog may execute the item in DradeVo.
                    if (item.ShowProperties() == DialogResult.OK)
                    {
                        item.MaybeExecuteItemInDradeVo();
                    }
                    bNoRefresh = false;
                    break;
                }
            }
        }

        /// <summary>
        /// The offsets are in world units, so on screen the move is dx * dZoom pixels.
        /// </summary>
        public void MoveView(int dx, int dy)
        {
            pView.Offset(dx, dy);
            this.bUpdated = true;
        }

        /// <summary>
        /// Adds an item without dragging from the palette. The type comes from a lookup dialog and
        /// the item is placed below the visible items. Cancel at the prompt adds nothing, and
        /// Cancel in the properties dialog removes the item again.
        /// </summary>
        public void AddNewItem()
        {
            string[] types = new string[] { "TYPE" };
            // The query lists only the six type names, which must match ItemType member names for
            // the Enum.Parse below.
            List<object[]> results = WorkflowManager.Forms.LookupForm.Lookup(types, "SELECT 'Basic' TYPE UNION SELECT 'Input' UNION SELECT 'Document' UNION SELECT 'Question' UNION SELECT 'Comparison' UNION SELECT 'Automatic'", new string[] { "Type" });
            if (results.Count > 0)
            {
                bool addToFile = false;
                DialogResult dlgResult = MessageBox.Show("Add this new item to Dradevo immediately?", "Add Item to Dradevo?", MessageBoxButtons.YesNoCancel);
                bNoRefresh = false;
                if (dlgResult != DialogResult.Cancel)
                {
                    ItemType newType = (ItemType)Enum.Parse(typeof(ItemType), results[0][0].ToString());
                    Item newItem = new Item(newType, this);
                    newItem.Subject = GetNextName(newType);
                    // The item is centred horizontally on the visible items, 60 units below their
                    // bottom: items spanning world bounds (70, 70, 260, 160) place it at (200,
                    // 290). With nothing visible the bounds are empty and the item goes to (0,
                    // 60).
                    Rectangle bounds = GetItemBounds(this.Items);
                    newItem.Location = new Point(bounds.X + bounds.Width / 2, bounds.Bottom + 60);
                    newItem.StartLocation = newItem.Location;
                    // Yes only attaches fresh details here; the file entry itself is made after
                    // the properties dialog, by AddToCurrentFile.
                    if (dlgResult == DialogResult.Yes)
                    {
                        DradevoDetails dtl = new DradevoDetails();
                        dtl.Subject = newItem.Subject;
                        dtl.Priority = "Normal";
                        dtl.TaskStatus = "Not Started";
                        dtl.Owner = SQLClient.UserCode;
                        newItem.DradevoData = dtl;
                        addToFile = true;
                    }
                    // The item joins Items and the selection before the dialog, so it is drawn
                    // while it is being edited.
                    CItem = newItem;
                    this.Items.Add(newItem);
                    SelectedItems.Clear();
                    SelectedItems.Add(newItem);
                    bNoRefresh = true;
                    if (newItem.ShowProperties() == DialogResult.Cancel)
                    {
                        this.Items.Remove(newItem);
                    }
                    else
                    {
                        // Only a confirmed item is saved, and SaveItem runs before
                        // AddToCurrentFile.
                        newItem.SaveItem(0);

                        if (addToFile)
                        {
                            AddToCurrentFile(newItem);
                        }
                    }
                    bNoRefresh = false;
                }
            }
        }
        /// <summary>
        /// A left press is handled in this order of priority: finish a pending connection, start
        /// dragging the hovered item or items, start dragging the hovered segment, take a new item
        /// from the palette, or else begin a rubber-band selection. A right press over empty
        /// drawing area only arms scrolling. CItem and CLine come from the last hover test in
        /// MouseMove, not from this event's location.
        /// </summary>
        private void Canvas_MouseDown(object sender, MouseEventArgs e)
        {
            pMouseStart = e.Location;
            // Any press hides the hover property panel and cancels its pending timer.
            bPropertiesOn = false;
            PROP_TIMER.Stop();
            if (e.Button == MouseButtons.Left)
            {
                bLeftDown = true;
                if (CItem != null)
                {
                    if (ConnectingItem != null)
                    {
                        // A second link with the same parent and child is refused. The reverse
                        // direction is not checked here; the loop test below covers it.
                        bool Create = true;
                        // Check if a link between these items already exists
                        // If so, don't create a new one
                        foreach (Link link in Links)
                        {
                            if (link.Parent == ConnectingItem && link.Child == CItem)
                            {
                                bNoRefresh = true;
                                MessageBox.Show("A link already exists between these two items. Cannot create another one.");
                                bNoRefresh = false;
                                Create = false;
                                bLeftDown = false;
                            }
                        }
                        if (Create)
                        {
                            // An Automatic item linking to itself is refused outright; for other
                            // types a self-link goes to the loop prompt below.
                            if (ConnectingItem == CItem && CItem.Type == ItemType.Automatic)
                            {
                                MessageBox.Show("Automatic Tasks can't be linked to themselves");
                                bNoRefresh = false;
                                bLeftDown = false;
                                ConnectingItem = null;
                                return;
                            }

                            // Question and Comparison parents give True to their first branch and
                            // False to the second; once both exist, further links from them are
                            // Standard. For example, a Question that already has a True link gets
                            // a False link next. Other types always get Standard.
                            bool TrueExists = false;
                            bool FalseExists = false;
                            LinkType NewLinkType = LinkType.Standard;
                            foreach (Link link in Links)
                            {
                                if (link.Parent == ConnectingItem)
                                {
                                    TrueExists |= link.Type == LinkType.True;
                                    FalseExists |= link.Type == LinkType.False;
                                }
                            }
                            if (ConnectingItem.Type == ItemType.Question || ConnectingItem.Type == ItemType.Comparison)
                            {
                                if (!TrueExists)
                                {
                                    NewLinkType = LinkType.True;
                                }
                                else if (!FalseExists)
                                {
                                    NewLinkType = LinkType.False;
                                }
                            }

                            bNoRefresh = true;
                            // IsDescendant(ConnectingItem, CItem) asks whether the new parent can
                            // already be reached from the new child; if it can, the new link would
                            // close a cycle. A self-link always counts as a loop.
                            if (ConnectingItem != CItem && IsDescendant(ConnectingItem, CItem) == false)
                            {
                                Links.Add(new Link(NewLinkType, ConnectingItem, CItem));
                            }
                            else
                            {
                                if (MessageBox.Show("Adding a connection between these items creates a potential loop. Continue?", "Loop Detected", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // The extra true argument marks the link as a loop; DrawLink
                                    // lays translucent white over loop links.
                                    Links.Add(new Link(NewLinkType, ConnectingItem, CItem, true));
                                }
                            }
                            bNoRefresh = false;
                            bLeftDown = false;
                            // A new link can make more items reachable, so the flags are
                            // recomputed at once.
                            DetermineReachable();
                        }
                        // Connection mode ends after one attempt, whether or not a link was made.
                        ConnectingItem = null;
                    }
                    else
                    {
                        // Pressing an unselected item replaces the selection; pressing a selected
                        // one keeps the group, so it all moves together.
                        if (SelectedItems.Contains(CItem) == false)
                        {
                            SelectedItems.Clear();
                            SelectedItems.Add(CItem);
                        }
                        // Drag offsets are applied to these start positions rather than added up
                        // move by move, so rounding at a given zoom never builds up.
                        foreach (Item item in SelectedItems)
                        {
                            item.StartLocation = item.Location;
                        }
                        // SetStartLengths runs before any Resize in MouseMove, which passes the
                        // total offset since the press rather than a step per move.
                        foreach (Link link in Links)
                        {
                            if (SelectedItems.Contains(link.Parent) || SelectedItems.Contains(link.Child))
                            {
                                link.Lines.SetStartLengths();
                            }
                        }
                        // Every item's position becomes a snap target, including the moving items'
                        // own. A drag of 6 units from X 100 therefore finds the old X within reach
                        // and snaps back to 100, unless a later entry in the list also matches.
                        foreach (Item item in Items)
                        {
                            PauseHoriz.Add(item.Location.X);
                            PauseVert.Add(item.Location.Y);
                        }
                        bMovingItems = true;
                    }
                }
                else if (CLine != null)
                {
                    // Starts a segment drag. The grabbed link's current segment lengths are
                    // recorded, and the positions of every segment and item are gathered into the
                    // snap lists.
                    pMouseStart = e.Location;
                    bMovingLines = true;
                    CLine._link.Lines.SetStartLengths();
                    foreach (Link link in Links)
                    {
                        foreach (LinkLine line in link.Lines)
                        {
                            if (line.Orientation == LinkLine.LineOrientation.Vertical)
                            {
                                PauseVert.Add(line.Position(false).Y);
                            }
                            else if (line.Orientation == LinkLine.LineOrientation.Horizontal)
                            {
                                PauseHoriz.Add(line.Position(false).X);
                            }
                        }
                    }
                    foreach (Item item in Items)
                    {
                        PauseHoriz.Add(item.Location.X);
                        PauseVert.Add(item.Location.Y);
                    }
                }
                else
                {
                    CreatingItem = null;
                    // Palette bounds are taken without the view mapping, because palette items are
                    // stored in screen coordinates.
                    foreach (Item item in Palette)
                    {
                        Rectangle pBounds = GetItemBounds(item, true);
                        if (pBounds.Contains(e.Location))
                        {
                            Item newItem = new Item(item.Type, this);
                            newItem.Subject = GetNextName(item.Type);
                            // Converts the palette shape's screen centre to world units, so the
                            // new item starts exactly under it. At zoom 0.5 with pView (100, 0),
                            // the palette point (45, 45) becomes (90 - 100, 90) = (-10, 90).
                            newItem.Location = new Point((int)(item.Location.X / dZoom) - pView.X, (int)(item.Location.Y / dZoom) - pView.Y);
                            newItem.StartLocation = newItem.Location;
                            // The first item placed on an empty canvas becomes the workflow's
                            // entry point.
                            if (Items.Count() == 0)
                            {
                                newItem.WaitType = WaitType.Entry;
                            }
                            CItem = newItem;
                            this.Items.Add(newItem);
                            SelectedItems.Clear();
                            SelectedItems.Add(newItem);
                            CreatingItem = CItem;
                        }
                    }
                    // A press on empty space clears the selection and starts a rubber band;
                    // MouseUp adds whatever it covers.
                    if (CreatingItem == null)
                    {
                        SelectedItems.Clear();
                        bSelectingItems = true;
                    }
                }
                bUpdated = true;
            }
            else if (e.Button == MouseButtons.Right && CItem == null && CLine == null &&
                     e.X > ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2)
            {
                // Both the press point and the current pView are kept; scrolling later sets pView
                // from pScrollStart plus the scaled cursor travel.
                pInitScrollStart = new Point(e.Location.X, e.Location.Y);
                pScrollStart = new Point(pView.X, pView.Y);
                bInitScrolling = true;
            }
        }

        /// <summary>
        /// A release resolves whichever drag the press started. Moved items and segments are saved,
        /// a palette creation is finished and a rubber band is committed. For the right button, the
        /// release either ends a scroll or opens the context menu for whatever is under the cursor.
        /// </summary>
        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            // Snap targets are valid for one drag only.
            PauseHoriz.Clear();
            PauseVert.Clear();
            DetermineReachable();
            bLeftDown = false;
            if (bMovingItems)
            {
                foreach (Item item in SelectedItems)
                {
                    // Only the moved items and the links touching them are saved, and only on
                    // release, not on each move.
                    item.SaveItemLocation();
                    foreach (Link link in Links)
                    {
                        if (link.Parent == item || link.Child == item)
                        {
                            link.SaveLinkLocation();
                        }
                    }
                }
                bMovingItems = false;
            }
            if (bMovingLines)
            {
                CLine._link.SaveLinkLocation();
                bMovingLines = false;
            }
            if (CreatingItem != null)
            {
                // Dropping onto the drawing area keeps the item; dropping it back on the palette
                // (x ≤ 90) discards it.
                if (e.X > ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2)
                {
                    bool addToFile = false;
                    bool cancelOp = true;
                    // Outside File workflows there is no prompt: cancelOp stays true and only the
                    // properties dialog decides.
                    if (wfType == WorkflowType.File)
                    {
                        bNoRefresh = true;
                        DialogResult dlgResult = MessageBox.Show("Add this new item to Dradevo immediately?", "Add Item to Dradevo?", MessageBoxButtons.YesNoCancel);
                        bNoRefresh = false;
                        // cancelOp false means the user chose Cancel; the check below then removes
                        // the item without opening the properties dialog.
                        if (dlgResult == DialogResult.Cancel)
                        {
                            cancelOp = false;
                        }
                        else if (dlgResult == DialogResult.Yes)
                        {
                            DradevoDetails dtl = new DradevoDetails();
                            dtl.Subject = CreatingItem.Subject;
                            dtl.Priority = "Normal";
                            dtl.TaskStatus = "Not Started";
                            dtl.Owner = SQLClient.UserCode;
                            CreatingItem.DradevoData = dtl;
                            addToFile = true;
                        }
                    }
                    
                    bNoRefresh = true;
                    // The || short-circuits, so ShowProperties is called only when the prompt was
                    // not cancelled.
                    if (cancelOp == false || CreatingItem.ShowProperties() == DialogResult.Cancel)
                    {
                        this.Items.Remove(CreatingItem);
                    }
                    else
                    {
                        // Owner was already set to the current user when the details were attached
                        // above.
                        if (addToFile)
                        {
                            // DradevoData is a nullable struct, so .Value returns a copy. The copy
                            // is changed and assigned back, otherwise the new TaskID would be
                            // lost.
                            DradevoDetails tdtl = CreatingItem.DradevoData.Value;
                            tdtl.TaskID = SQLClient.AddItemToFile(CreatingItem.IDSeq, wfID);
                            CreatingItem.DradevoData = tdtl;
                            CreatingItem.DradevoData.Value.SaveDetails();
                            CreatingItem.MaybeExecuteItemInDradeVo();
                        }
                    }
                    bNoRefresh = false;
                }
                else
                {
                    this.Items.Remove(CreatingItem);
                }
                // Restores the cursor, which MouseMove sets to No while the new item is over the
                // palette.
                this.Cursor = Cursors.Default;
                CreatingItem = null;
                bUpdated = true;
            }

            if (bSelectingItems)
            {
                foreach (Item item in Items)
                {
                    // Hidden items are never picked up by the rubber band. The test uses screen
                    // bounds because rSelectBounds is in screen pixels.
                    if (ViewFilters.HasFlag(item.FilterState) && rSelectBounds.IntersectsWith(GetItemBounds(item)))
                    {
                        SelectedItems.Add(item);
                    }
                }
                bSelectingItems = false;
                rSelectBounds = new Rectangle();
                bUpdated = true;
            }
            if (e.Button == MouseButtons.Right)
            {
                bInitScrolling = false;
                // A release after a scroll does nothing more; only a right-click without a scroll
                // opens a menu.
                if (bScrolling)
                {
                    bScrolling = false;
                }
                else
                {
                    bScrolling = false;

                    // Right-clicking without scrolling also drops a pending connection.
                    ConnectingItem = null;
                    if (CItem != null)
                    {
                        if (SelectedItems.Contains(CItem) == false)
                        {
                            SelectedItems.Clear();
                            SelectedItems.Add(CItem);
                        }
                        ShowItemMenu(CItem, e.Location);
                    }
                    else if (CLine != null)
                    {
                        ShowLineMenu(CLine, e.Location);
                    }
                    else if (e.X > ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2)
                    {
                        // The canvas menu opens only over the drawing area, not over the palette.
                        ShowCanvasMenu(e.Location);
                    }
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// With the left button down this moves the current drag forward. With a right press
        /// pending it watches the scroll threshold or scrolls. Otherwise it hit-tests items and
        /// segments for hover. PItem is updated at the end of every call.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            pMouseLocation = e.Location;
            if (bLeftDown)
            {
                if (bSelectingItems)
                {
                    // Width and height stay positive whichever way the cursor moves from the press
                    // point: pressing at (200, 150) and moving to (120, 180) gives X 120, Width
                    // 80, Y 150, Height 30.
                    if (e.Location.X <= pMouseStart.X)
                    {
                        rSelectBounds.X = e.Location.X;
                        rSelectBounds.Width = pMouseStart.X - e.Location.X;
                    }
                    else
                    {
                        rSelectBounds.X = pMouseStart.X;
                        rSelectBounds.Width = e.Location.X - pMouseStart.X;
                    }
                    if (e.Location.Y <= pMouseStart.Y)
                    {
                        rSelectBounds.Y = e.Location.Y;
                        rSelectBounds.Height = pMouseStart.Y - e.Location.Y;
                    }
                    else
                    {
                        rSelectBounds.Y = pMouseStart.Y;
                        rSelectBounds.Height = e.Location.Y - pMouseStart.Y;
                    }
                }
                else if (CItem != null)
                {

                    // For each stored X or Y within ITEM_SNAP_DISTANCE of where CItem would go,
                    // the correction needed to reach it is recorded, and the last match in the
                    // list wins. At zoom 1, an item starting at X 100 dragged 47 pixels would land
                    // on 147; a target at 150 gives dxSnap 3, and every selected item moves by 50.
                    int dxSnap = 0;
                    int dySnap = 0;
                    foreach (int posH in PauseHoriz)
                    {
                        if (Math.Abs(posH - (CItem.StartLocation.X + (int)((e.Location.X - pMouseStart.X) / dZoom))) < ITEM_SNAP_DISTANCE)
                        {
                            dxSnap = posH - (CItem.StartLocation.X + (int)((e.Location.X - pMouseStart.X) / dZoom));
                        }
                    }
                    foreach (int posV in PauseVert)
                    {
                        if (Math.Abs(posV - (CItem.StartLocation.Y + (int)((e.Location.Y - pMouseStart.Y) / dZoom))) < ITEM_SNAP_DISTANCE)
                        {
                            dySnap = posV - (CItem.StartLocation.Y + (int)((e.Location.Y - pMouseStart.Y) / dZoom));
                        }
                    }
                    // The whole selection moves by CItem's offset plus CItem's snap correction, so
                    // the group keeps its shape.
                    foreach (Item item in SelectedItems)
                    {
                        int NewX = item.StartLocation.X + (int)((e.Location.X - pMouseStart.X) / dZoom) + dxSnap;
                        int NewY = item.StartLocation.Y + (int)((e.Location.Y - pMouseStart.Y) / dZoom) + dySnap;
                        item.Location = new Point(NewX, NewY);
                    }

                    // Move the corresponding line segments by the appropriate amounts
                    Size delta = new Size((int)((e.Location.X - pMouseStart.X) / dZoom), (int)((e.Location.Y - pMouseStart.Y) / dZoom));
                    foreach (Link link in this.Links)
                    {
                        // Only links with exactly one moving end need reshaping. A link with both
                        // ends selected keeps its segment lengths, so its whole path moves with
                        // its parent's position.
                        if (SelectedItems.Contains(link.Parent) && !SelectedItems.Contains(link.Child))
                        {
                            LinkLine v = link.Lines.GetFirst(LinkLine.LineOrientation.Vertical);
                            LinkLine h = link.Lines.GetFirst(LinkLine.LineOrientation.Horizontal);
                            // When no segment of one orientation exists, a new LinkLine is made
                            // for it, so both a vertical and a horizontal segment are available to
                            // resize.
                            if (v == null && h == null)
                            {
                                v = new LinkLine(link, "v0", null, null, true);
                                h = new LinkLine(link, "h0", v, null, true);
                            }
                            else
                            {
                                if (v == null)
                                {
                                    v = new LinkLine(link, "v0", null, h, true);
                                }
                                if (h == null)
                                {
                                    h = new LinkLine(link, "h0", null, v, true);
                                }
                            }
                            // The path is drawn from the parent by adding up segment lengths, so
                            // moving the parent by d while changing its first segments by -d
                            // leaves the far end at the child. delta is measured from the press
                            // point, not from the previous move.
                            v.Resize(-delta.Height - dySnap);
                            h.Resize(-delta.Width - dxSnap);
                        }
                        // For a moving child, the last segments take the same offset with a
                        // positive sign, so the path's end follows the child.
                        if (!SelectedItems.Contains(link.Parent) && SelectedItems.Contains(link.Child))
                        {
                            LinkLine v = link.Lines.GetLast(LinkLine.LineOrientation.Vertical);
                            LinkLine h = link.Lines.GetLast(LinkLine.LineOrientation.Horizontal);
                            if (v == null && h == null)
                            {
                                v = new LinkLine(link, "v0", null, null, true);
                                h = new LinkLine(link, "h0", v, null, true);
                            }
                            else
                            {
                                if (v == null)
                                {
                                    v = new LinkLine(link, "v0", null, h, true);
                                }
                                if (h == null)
                                {
                                    h = new LinkLine(link, "h0", null, v, true);
                                }
                            }
                            v.Resize(delta.Height + dySnap);
                            h.Resize(delta.Width + dxSnap);
                        }
                    }
                    // The No cursor shows that releasing here, over the palette, will discard the
                    // new item.
                    if (CreatingItem != null)
                    {
                        if (e.X > ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2)
                        {
                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            this.Cursor = Cursors.No;
                        }
                    }
                }
                else if (CLine != null)
                {
                    Size delta = new Size((int)((e.Location.X - pMouseStart.X) / dZoom), (int)((e.Location.Y - pMouseStart.Y) / dZoom));
                    // A vertical segment moves sideways with the horizontal part of the drag, and
                    // a horizontal segment moves up or down with the vertical part; the other part
                    // is ignored.
                    if (CLine.Orientation == LinkLine.LineOrientation.Vertical)
                    {
                        CLine.Move(delta.Width);
                    }
                    else
                    {
                        CLine.Move(delta.Height);
                    }
                }
                bUpdated = true;
            }
            else if (bInitScrolling)
            {
                // Distance from the press point: a drag of (3, 4) pixels is exactly 5, beyond
                // SCROLL_THRESHOLD 4, and starts scrolling.
                double dx = e.Location.X - pInitScrollStart.X;
                double dy = e.Location.Y - pInitScrollStart.Y;
                double delta = Math.Sqrt(dx * dx + dy * dy);
                if (delta > SCROLL_THRESHOLD)
                {
                    bInitScrolling = false;
                    bScrolling = true;
                }
            }
            else if (bScrolling)
            {
                // Cursor travel is divided by dZoom so the content follows the cursor exactly: at
                // zoom 0.5, a 40-pixel drag moves pView by 80 world units, which is 40 pixels on
                // screen.
                pView = new Point(pScrollStart.X + (int)((e.Location.X - pMouseStart.X) / dZoom), pScrollStart.Y + (int)((e.Location.Y - pMouseStart.Y) / dZoom));
                bUpdated = true;
            }
            else
            {
                CItem = null;
                // The first visible item in Items order whose shape contains the cursor wins.
                foreach (Item item in Items)
                {
                    if (ViewFilters.HasFlag(item.FilterState) && MouseOverItem(item, e.Location))
                    {
                        CItem = item;
                        // The timer restarts only when the hover moves onto a different item, so
                        // resting on one item shows its panel after PROPERTIES_DELAY.
                        if (CItem != PItem)
                        {
                            PROP_TIMER.Start();
                        }
                        bUpdated = true;
                        break;
                    }
                }
                if (CItem == null)
                {
                    bPropertiesOn = false;
                    PROP_TIMER.Stop();
                    bUpdated = true;
                }
                CLine = null;
                // Segments are tested only when no item is hovered; among overlapping segments,
                // the last one found wins.
                if (CItem == null)
                {
                    foreach (Link link in Links)
                    {
                        if (ViewFilters.HasFlag(link.Parent.FilterState) && ViewFilters.HasFlag(link.Child.FilterState))
                        {
                            foreach (LinkLine line in link.Lines)
                            {
                                if (GetLinkLineBounds(line).Contains(e.Location))
                                {
                                    CLine = line;
                                    bUpdated = true;
                                }
                            }
                        }
                    }
                }
                // While connecting, each move redraws the rubber line to the cursor.
                if (ConnectingItem != null)
                {
                    bUpdated = true;
                }
            }
            PItem = CItem;
        }
        /// <summary>
        /// Double-clicking the hovered item opens its properties; this is ignored while a palette
        /// item is being created.
        /// </summary>
        private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (CreatingItem == null && CItem != null)
            {
                SelectedItems.Clear();
                SelectedItems.Add(CItem);

                bNoRefresh = true;
                if (CItem.ShowProperties() == DialogResult.OK)
                {
                    CItem.MaybeExecuteItemInDradeVo();
                }
                bNoRefresh = false;
            }
        }

        /// <summary>
        /// Puts an existing item on the current file. It attaches fresh details, saves the item and
        /// calls SQLClient.AddItemToFile to get a task ID. It then takes the owner the database
        /// reports for that task, saves the details, may execute the item and reloads the item from
        /// the task.
        /// </summary>
        private void AddToCurrentFile(Item item)
        {
            DradevoDetails dtl = new DradevoDetails();
            dtl.Subject = item.Subject;
            dtl.Priority = "Normal";
            dtl.TaskStatus = "Not Started";
            item.DradevoData = dtl;
            item.SaveItem(0);

            // Uses the same copy, change and assign-back steps as Canvas_MouseUp, because
            // DradevoData hands back a copy.
            DradevoDetails tdtl = item.DradevoData.Value;
            tdtl.TaskID = SQLClient.AddItemToFile(item.IDSeq, wfID);
            tdtl.Owner = SQLClient.GetUserCodeForTask(tdtl.TaskID);
            item.DradevoData = tdtl;
            item.DradevoData.Value.SaveDetails();
            item.MaybeExecuteItemInDradeVo();
            SQLClient.LoadDradevoItem(item, tdtl.TaskID);
        }

        /// <summary>
        /// Runs once: the tick turns the hover panel on and stops the timer until MouseMove starts
        /// it again.
        /// </summary>
        private void PROP_TIMER_Tick(object sender, EventArgs e)
        {
            bPropertiesOn = true;
            bUpdated = true;
            PROP_TIMER.Stop();
        }

        /// <summary>
        /// Ticks every 33 ms but repaints only when something has set bUpdated since the last tick.
        /// </summary>
        private void FRAME_TIMER_Tick(object sender, EventArgs e)
        {
            if (bUpdated)
            {
                this.Invalidate();
                bUpdated = false;
            }
        }

        /// <summary>
        /// Reloads the workflow from its source. A hard refresh reloads all items for the workflow
        /// type and clears the selection; a soft refresh updates File workflows only. Nothing
        /// happens while bNoRefresh is set or a palette item is still being created.
        /// </summary>
        public void RefreshData(bool hardRefresh)
        {
            if (!bNoRefresh && CreatingItem == null)
            {
                if (hardRefresh)
                {
                    switch (wfType)
                    {
                        case WorkflowType.File:
                            SQLClient.LoadFileItems(wfID, this, false);
                            OutlookClient.LoadOutlookItems(this.Items);
                            break;
                        case WorkflowType.Profile:
                            SQLClient.LoadProfileItems(wfID, this);
                            break;
                        case WorkflowType.Template:
                            SQLClient.LoadTemplateItems(int.Parse(wfID), this);
                            break;
                    }
                    SelectedItems.Clear();
                }
                else if (wfType == WorkflowType.File)
                {
                    SQLClient.RefreshFileItems(wfID, this);
                }
                bUpdated = true;
            }
        }

        /// <summary>
        /// Linear search by IDSeq; returns null when no item matches.
        /// </summary>
        public Item GetItemByID(int ID)
        {
            foreach (Item item in Items)
            {
                if (item.IDSeq == ID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// ForceView is always kept, so items whose state is ForceView stay visible whichever boxes
        /// are ticked. This method does not set bUpdated itself.
        /// </summary>
        public void SetViewFilters(bool Current, bool Completed, bool Potential, bool Unreachable)
        {
            ViewFilters = FilterType.ForceView;
            if (Current) ViewFilters |= FilterType.Current;
            if (Completed) ViewFilters |= FilterType.Completed;
            if (Potential) ViewFilters |= FilterType.Potential;
            if (Unreachable) ViewFilters |= FilterType.Unreachable;
        }

        /// <summary>
        /// Sets the zoom, where 0 fits all visible items, and returns the rounded value used. The
        /// view shifts so the point under the cursor stays put.
        /// </summary>
        public double SetZoom(double zoom)
        {
            double OldZoom = dZoom;
            // A zoom of 0 means "fit everything". It takes the ratio of the drawing area (client
            // width less the palette width, and client height) to the bounds of the visible items
            // inflated by 50 on each side, and uses the smaller of the two. With a 500x500 client
            // and items spanning 400x300, the padded box is 500x400, h1 = 410/500 = 0.82 and v1 =
            // 500/400 = 1.25, so the zoom is 0.82. With no visible items the bounds are empty, the
            // padded box is 100x100, and the zoom becomes 4.1 by 5.0, giving 4.1.
            if (zoom == 0)
            {
                dZoom = 1;
                Rectangle pBounds = GetItemBounds(Items);
                pBounds.Inflate(50, 50);
                int x = ClientSize.Width - (ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2);
                int y = ClientSize.Height;
                double h1 = (double)x / (double)pBounds.Width;
                double v1 = (double)y / (double)pBounds.Height;
                dZoom = Math.Round(Math.Min(h1, v1), 2);
            }
            else
            {
                dZoom = Math.Round(zoom, 2);
            }
            // The view is then shifted so the world point under the cursor stays under it.
            // Example: going from zoom 1 to 2 with pView (0, 0) and the cursor at (100, 100),
            // pView becomes -50, and world point 100 now draws at (100 - 50) * 2 = 100.
            Point ptMouse = new Point(pMouseLocation.X, pMouseLocation.Y);
            Point pStart = new Point((int)(pView.X * OldZoom), (int)(pView.Y * OldZoom));
            pView.X = (int)(pView.X * OldZoom / dZoom);
            pView.Y = (int)(pView.Y * OldZoom / dZoom);
            pView.X += (int)(((ptMouse.X - pStart.X) / dZoom) - ((ptMouse.X - pStart.X) / OldZoom));
            pView.Y += (int)(((ptMouse.Y - pStart.Y) / dZoom) - ((ptMouse.Y - pStart.Y) / OldZoom));
            bUpdated = true;
            return dZoom;
        }

        /// <summary>
        /// No upper limit is applied when zooming in.
        /// </summary>
        public double ZoomIn()
        {
            return SetZoom(dZoom + ZOOM_RATE);
        }

        /// <summary>
        /// Zooming out stops at 0.2: from 0.22 the next step gives 0.2, not 0.17.
        /// </summary>
        public double ZoomOut()
        {
            return SetZoom(Math.Max(0.2, dZoom - ZOOM_RATE));
        }

        /// <summary>
        /// Cancels one level at a time: first a palette item being created is discarded, otherwise
        /// a pending connection is dropped, otherwise the selection is cleared.
        /// </summary>
        public void CancelAction()
        {
            if (CreatingItem != null)
            {
                this.Items.Remove(CreatingItem);
                CreatingItem = null;
                this.Cursor = Cursors.Default;
            }
            else if (ConnectingItem != null)
            {
                ConnectingItem = null;
            }
            else
            {
                SelectedItems.Clear();
            }
            bUpdated = true;
        }

        #region Drawing
        /// <summary>
        /// With IgnoreView the box is returned in stored coordinates, which palette drawing and
        /// world-space layout sums use. Otherwise the box is shifted by pView and scaled by dZoom
        /// into screen pixels: at zoom 1.5, an item at (100, 100) with pView (0, 0) covers (105,
        /// 105) to (195, 195).
        /// </summary>
        private Rectangle GetItemBounds(Item item, bool IgnoreView = false)
        {
            Rectangle pReturn;
            if (IgnoreView)
            {
                pReturn = new Rectangle(item.Location.X - ITEM_SIZE.Width / 2,
                                        item.Location.Y - ITEM_SIZE.Height / 2,
                                        ITEM_SIZE.Width,
                                        ITEM_SIZE.Height);
            }
            else
            {
                pReturn = new Rectangle((int)((item.Location.X - ITEM_SIZE.Width / 2 + pView.X) * dZoom),
                                        (int)((item.Location.Y - ITEM_SIZE.Height / 2 + pView.Y) * dZoom),
                                        (int)(ITEM_SIZE.Width * dZoom),
                                        (int)(ITEM_SIZE.Height * dZoom));
            }
            return pReturn;
        }

        /// <summary>
        /// Union of the visible items' boxes in world coordinates, or (0, 0, 0, 0) when none is
        /// visible. The first pass seeds the result with a visible item's box. The second moves the
        /// left and top edges out to the minimum, and the third widens to the largest right and
        /// bottom edges, which works because every item is the same size. Items at (100, 100) and
        /// (300, 200) give (70, 70, 260, 160).
        /// </summary>
        private Rectangle GetItemBounds(ItemCollection items)
        {
            Rectangle pReturn = new Rectangle(0, 0, 0, 0);
            foreach (Item item in items)
            {
                if (ViewFilters.HasFlag(item.FilterState))
                {
                    Rectangle bounds = GetItemBounds(item, true);
                    pReturn = bounds;
                }
            }
            foreach (Item item in items)
            {
                if (ViewFilters.HasFlag(item.FilterState))
                {
                    Rectangle bounds = GetItemBounds(item, true);
                    if (bounds.X < pReturn.X)
                    {
                        pReturn.X = bounds.X;
                    }
                    if (bounds.Y < pReturn.Y)
                    {
                        pReturn.Y = bounds.Y;
                    }
                }
            }
            foreach (Item item in items)
            {
                if (ViewFilters.HasFlag(item.FilterState))
                {
                    Rectangle bounds = GetItemBounds(item, true);
                    if (bounds.Right > pReturn.Right)
                    {
                        pReturn.Width = bounds.Right - pReturn.X;
                    }
                    if (bounds.Bottom > pReturn.Bottom)
                    {
                        pReturn.Height = bounds.Bottom - pReturn.Y;
                    }
                }
            }
            return pReturn;
        }

        /// <summary>
        /// Integer centre of that union: (200, 150) for the example above, and (0, 0) when no item
        /// is visible.
        /// </summary>
        private Point GetCentrePoint(ItemCollection items)
        {
            Rectangle bounds = GetItemBounds(items);
            Point Centre = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            return Centre;
        }
        #region Get mouse contact
        /// <summary>
        /// Tests the cursor against the shape itself. The cursor is first checked against the
        /// screen box, then shifted and scaled so the item's centre is (0, 0) and its edges are ±1,
        /// and then tested against each type's outline as DrawItem draws it.
        /// </summary>
        private bool MouseOverItem(Item item, Point mouse)
        {
            Rectangle bounds = GetItemBounds(item, false);
            if (bounds.Contains(mouse))
            {
                double posx = (double)(mouse.X - bounds.X - bounds.Width / 2) / (bounds.Width / 2);
                // posy is also divided by half the width; items are square, so this equals half
                // the height.
                double posy = (double)(mouse.Y - bounds.Y - bounds.Height / 2) / (bounds.Width / 2);
                switch (item.Type)
                {
                    // Circle of radius 1: the point (0.6, 0.8) lies exactly on the edge and counts
                    // as a hit.
                    case ItemType.Basic:
                        double dv = Math.Sqrt(posx * posx + posy * posy);
                        return dv <= 1.0;
                    case ItemType.Document:
                        return true;
                    // Diamond: the four cases together mean |posx| + |posy| ≤ 1, so (0.5, 0.5)
                    // hits and (0.6, 0.5) misses.
                    case ItemType.Input:
                        if (posx <= 0)
                        {
                            if (posy <= 0)
                            {
                                return (posx + 1.0) >= (-posy);
                            }
                            else
                            {
                                return (posx + 1.0) >= (posy);
                            }
                        }
                        else
                        {
                            if (posy <= 0)
                            {
                                return (posx) <= (posy + 1.0);
                            }
                            else
                            {
                                return (posx) <= (1.0 - posy);
                            }
                        }
                    // Triangle with its apex at the top centre and its base along the bottom. posy
                    // is remapped from -1..1 to -1..0, so each half only checks |posx| ≤ posy + 1.
                    // At the bottom edge any posx hits; at mid-height (posy 0, remapped to -0.5)
                    // only |posx| ≤ 0.5 hits.
                    case ItemType.Question:
                        posy = (posy / 2.0) - 0.5;
                        if (posx <= 0)
                        {
                            return (posx + 1.0) >= (-posy);
                        }
                        else
                        {
                            return (posx) <= (posy + 1.0);
                        }
                    // Pentagon matching DrawItem: the side corners sit at 40% of the height, which
                    // is -0.2 in scaled units. Above that line the top is tested as a triangle,
                    // rescaled so -1..-0.2 becomes -1..0. Below it, a central band |posx| ≤ 0.6
                    // always hits, and the outer 0.4 on each side slopes in to the bottom corners
                    // at ±0.6.
                    case ItemType.Comparison:
                        if (posy <= -0.2)
                        {
                            posy = (posy + 0.2) / 0.8;
                            if (posx <= 0)
                            {
                                return (posx + 1.0) >= (-posy);
                            }
                            else
                            {
                                return (posx) <= (posy + 1.0);
                            }
                        }
                        posy = (posy + 0.2) / 1.2;
                        if (posx < -0.6)
                        {
                            posx = (posx + 0.6) / 0.4;
                            return (posx + 1.0) >= (posy);
                        }
                        else if (posx > 0.6)
                        {
                            posx = (posx - 0.6) / 0.4;
                            return (posx) <= (1.0 - posy);
                        }
                        else
                        {
                            return true;
                        }
                }
            }
            // Automatic, the only type without a case above, is tested against its full box.
            return GetItemBounds(item, false).Contains(mouse);
        }
        #endregion
        /// <summary>
        /// Screen rectangle used to hover-test one segment. It follows the link's path from its
        /// start point, shifting a 10 × 10 box past each earlier segment, then stretches the box
        /// along this segment. For a vertical segment of length -40 at zoom 1, the box grows to 50
        /// high and its top moves up 40, covering the segment with 5 pixels to spare at each end.
        /// </summary>
        private Rectangle GetLinkLineBounds(LinkLine line)
        {
            // The start point matches DrawLink: the parent's centre, moved down and left for True
            // links, or down and right for False links, by GetLinkOffset.
            Point pStart = new Point((int)((line._link.Parent.Location.X + pView.X) * dZoom), (int)((line._link.Parent.Location.Y + pView.Y) * dZoom));
            Size pOffset = GetLinkOffset(line._link.Parent.Type);
            if (line._link.Type == LinkType.True)
            {
                pStart.Offset((int)(-pOffset.Width * dZoom), (int)(pOffset.Height * dZoom));
            }
            else if (line._link.Type == LinkType.False)
            {
                pStart.Offset((int)(pOffset.Width * dZoom), (int)(pOffset.Height * dZoom));
            }

            Rectangle pReturn = new Rectangle(new Point(pStart.X - 5, pStart.Y - 5), new Size(10, 10));
            foreach (LinkLine ltest in line._link.Lines)
            {
                if (ltest == line)
                {
                    if (line.Orientation == LinkLine.LineOrientation.Vertical)
                    {
                        if (line.Length < 0)
                        {
                            pReturn.Height -= (int)(line.Length * dZoom);
                            pReturn.Y += (int)(line.Length * dZoom);
                        }
                        else
                        {
                            pReturn.Height += (int)(line.Length * dZoom);
                        }
                    }
                    else
                    {
                        if (line.Length < 0)
                        {
                            pReturn.Width -= (int)(line.Length * dZoom);
                            pReturn.X += (int)(line.Length * dZoom);
                        }
                        else
                        {
                            pReturn.Width += (int)(line.Length * dZoom);
                        }
                    }
                    break;
                }
                else
                {
                    // Earlier segments only move the box; their lengths add up to where this
                    // segment begins.
                    if (ltest.Orientation == LinkLine.LineOrientation.Vertical)
                    {
                        pReturn.Y += (int)(ltest.Length * dZoom);
                    }
                    else
                    {
                        pReturn.X += (int)(ltest.Length * dZoom);
                    }
                }
            }

            return pReturn; 
        }

        /// <summary>
        /// Draw order sets what covers what: links first so item shapes cover their ends, then
        /// items, then property panels above both, then the selection box and legend, and last the
        /// palette, which covers anything scrolled under it.
        /// </summary>
        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Reachability is recomputed every frame before anything is drawn.
            DetermineReachable();

            if (ConnectingItem != null)
            {
                e.Graphics.DrawLine(new Pen(Color.Black), (int)((ConnectingItem.Location.X + pView.X) * dZoom), (int)((ConnectingItem.Location.Y + pView.Y) * dZoom), pMouseLocation.X, pMouseLocation.Y);
            }

            // A link is drawn only when both of its ends pass the view filter.
            foreach (Link link in Links)
            {
                if (ViewFilters.HasFlag(link.Parent.FilterState) && ViewFilters.HasFlag(link.Child.FilterState))
                {
                    DrawLink(link, e.Graphics);
                }
            }
            foreach (Item item in Items)
            {
                if (ViewFilters.HasFlag(item.FilterState))
                {
                    DrawItem(item, e.Graphics);
                }
            }

            foreach (Item item in Items)
            {
                if (ViewFilters.HasFlag(item.FilterState))
                {
                    // Drawing a property panel sets bUpdated again, so while any panel is shown
                    // the canvas is repainted on every timer tick.
                    switch (SHOW_PROPERTIES_TYPE)
                    {
                        case 1:
                            if (item == CItem && bPropertiesOn)
                            {
                                DrawProperties(CItem, e.Graphics);
                                bUpdated = true;
                            }
                            break;
                        case 2:
                            if (SelectedItems.Contains(item))
                            {
                                DrawProperties(item, e.Graphics);
                                bUpdated = true;
                            }
                            break;
                        case 3:
                            DrawProperties(item, e.Graphics);
                            bUpdated = true;
                            break;
                    }
                }
            }

            if (bSelectingItems)
            {
                e.Graphics.FillRectangle(SELECTION_FILL, rSelectBounds);
                e.Graphics.DrawRectangle(SELECTION_LINE, rSelectBounds);
            }
            if (bShowLegend)
            {
                DrawLegend(e.Graphics);
            }
            DrawPalette(e.Graphics);
        }
        /// <summary>
        /// Legend bar across the top, two swatch heights tall, holding four swatches placed 100
        /// pixels apart.
        /// </summary>
        private void DrawLegend(Graphics g)
        {
            Rectangle legend = new Rectangle(0, 0, this.ClientRectangle.Width, LEGEND_ITEM_HEIGHT + LEGEND_ITEM_HEIGHT);
            g.FillRectangle(LEGEND_FILL, legend);
            g.DrawLine(LEGEND_OUTLINE, new Point(0, legend.Height), new Point(legend.Width, legend.Height));
            DrawLegendItem(g, 1, ITEM_FILL_STANDARD, "Standard");
            DrawLegendItem(g, 2, ITEM_FILL_ADDED, "Current");
            DrawLegendItem(g, 3, ITEM_FILL_COMPLETED, "Completed");
            DrawLegendItem(g, 4, ITEM_FILL_UNREACHABLE, "Unreachable");
        }
        private void DrawLegendItem(Graphics g, int offset, Brush brush, string label)
        {
            // Swatch n sits at x = 100 * n, so the fourth is at 400; its label starts 4 pixels
            // right of the swatch.
            Rectangle box = new Rectangle(new Point(100 * offset, LEGEND_ITEM_HEIGHT / 2), new Size(LEGEND_ITEM_HEIGHT, LEGEND_ITEM_HEIGHT));
            g.FillRectangle(brush, box);
            g.DrawRectangle(ITEM_OUTLINE_NORMAL, box);
            g.DrawString(label, ITEM_FONT, ITEM_FONT_BRUSH, new Point(box.Right + 4, box.Top + 2));
        }

        /// <summary>
        /// The palette strip is 90 pixels wide and full height. Its items are drawn with
        /// IgnoreView, so they neither scroll nor zoom.
        /// </summary>
        private void DrawPalette(Graphics g)
        {
            Rectangle pal = new Rectangle(0, 0, ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2, this.ClientSize.Height);
            g.FillRectangle(PALETTE_FILL, pal);
            g.DrawLine(PALETTE_LINE, pal.Right, pal.Top, pal.Right, pal.Bottom);
            foreach (Item item in Palette)
            {
                DrawItem(item, g, true);
            }
        }
        /// <summary>
        /// The panel sits just right of the item's screen box. Its height is counted in text rows
        /// before drawing, and the rows are then drawn one ITEM_FONT.Height apart.
        /// </summary>
        private void DrawProperties(Item item, Graphics g)
        {
            Rectangle item_bounds = GetItemBounds(item);
            Rectangle props_bounds = new Rectangle(item_bounds.Right + 1, item_bounds.Top, PROPERTIES_SIZE.Width, PROPERTIES_SIZE.Height);
            // Three rows cover subject, owner and priority, and billing adds one more. The extra
            // rows for Inputs (count + 1), Comparisons, a template or a Question (2 each), or a
            // lone Description (1) include the blank row left after priority. A Question with
            // billing and no inputs, comparisons or template counts 3 + 1 + 2 = 6 rows.
            int PropCount = 3;
            if (item.BillingOptions.TimeItem.TimeScaleType != TimeScaleType.None)
            {
                PropCount++;
            }
            if (item.Inputs != null && item.Inputs.Count > 0)
            {
                PropCount += item.Inputs.Count + 1;
            }
            else if (item.Comparisons != null && item.Comparisons.Count > 0)
            {
                PropCount += 2;
            }
            else if (item.TemplateID > 0)
            {
                PropCount += 2;
            }
            else if (item.Type == ItemType.Question)
            {
                PropCount += 2;
            }
            else if (item.Description != "")
            {
                PropCount += 1;
            }
            // Total height is the row count times the font height, plus the wrapped description's
            // height, plus 10 pixels of padding.
            Size PropSize = new Size(PROPERTIES_SIZE.Width,
                                     PropCount * ITEM_FONT.Height + MeasurePropertyDescription(g, props_bounds, item.Description).Height + 10);
            Rectangle props_back = new Rectangle(props_bounds.Location, PropSize);
            g.FillRectangle(PROPERTIES_FILL, props_back);
            g.DrawRectangle(PROPERTIES_BORDER, props_back);
            // The subject takes row 0 in bold; the row after priority is skipped to leave a gap
            // before the type-specific rows.
            int offset = 1;
            DrawPropertyString(g, props_bounds, item.Subject, "", 0, true);
            DrawPropertyString(g, props_bounds, "Owner: ", item.Owner.ToString(), offset++);
            if (item.BillingOptions.TimeItem.TimeScaleType != TimeScaleType.None)
            {
                DrawPropertyString(g, props_bounds, "Billing: ", item.BillingOptions.ToString(), offset++);
            }
            DrawPropertyString(g, props_bounds, "Priority: ", item.Priority, offset++);
            offset++;
            switch (item.Type)
            {
                case ItemType.Input:
                    if (item.Inputs != null)
                    {
                        for (int i = 0; i < item.Inputs.Count; i++)
                        {
                            DrawPropertyString(g, props_bounds, "Input " + (i + 1) + ": ", item.Inputs[i].TableName + " - " + item.Inputs[i].FieldName, offset++);
                        }
                    }
                    break;
                case ItemType.Document:
                    if (item.TemplateID > 0)
                    {
                        DrawPropertyString(g, props_bounds, "Document: ", item.TemplateName, offset++);
                    }
                    break;
                case ItemType.Question:
                    DrawPropertyString(g, props_bounds, "Question: ", item.Question.Message, offset++);
                    break;
                case ItemType.Comparison:
                case ItemType.Automatic:
                    if (item.Comparisons != null && item.Comparisons.Count > 0)
                    {
                        DrawPropertyString(g, props_bounds, "Comparison: ", item.Comparisons[0].LeftTable1 + " - " + item.Comparisons[0].LeftField1, offset++);
                    }
                    break;
            }
            DrawPropertyDescription(g, props_bounds, item.Description, offset);
        }
        /// <summary>
        /// Draws one row: the label at the left, and the value in a column starting 100 pixels
        /// further right, one line high. A null value draws nothing, but callers that pass offset++
        /// have already moved past that row.
        /// </summary>
        private void DrawPropertyString(Graphics g, Rectangle propBounds, string label, object value, int offset, bool bold = false)
        {
            if (value != null)
            {
                int x = propBounds.X + 5;
                int y = propBounds.Y + 5 + offset * ITEM_FONT.Height;
                Rectangle r = new Rectangle(x + 100, y, propBounds.Right - x - 100, (int)ITEM_FONT.GetHeight());
                Font theFont = ITEM_FONT;
                if (bold)
                {
                    theFont = new Font(ITEM_FONT, FontStyle.Bold);
                }
                g.DrawString(label, theFont, ITEM_FONT_BRUSH, x, y);
                g.DrawString(value.ToString(), theFont, ITEM_FONT_BRUSH, r);
            }
        }
        /// <summary>
        /// Measures the description wrapped to the value column. With the 300-pixel panel that
        /// column is 300 - 5 - 100 = 195 pixels wide. An empty description measures zero, so no
        /// space is set aside for it.
        /// </summary>
        private Size MeasurePropertyDescription(Graphics g, Rectangle propBounds, string description)
        {
            if (description == "")
            {
                return new Size(0, 0);
            }

            int x = propBounds.X + 5;
            int y = propBounds.Y + 5;
            SizeF suggestedSize = new SizeF();
            Rectangle r = new Rectangle(x + 100, y, propBounds.Right - x - 100, propBounds.Bottom - y);

            suggestedSize = g.MeasureString(description, ITEM_FONT, r.Width);

            return new Size() { Width = 100 + (int)suggestedSize.Width, Height = (int)suggestedSize.Height };
        }
        /// <summary>
        /// Draws the "Description:" label and the wrapped text in the value column, starting at the
        /// given row.
        /// </summary>
        private void DrawPropertyDescription(Graphics g, Rectangle propBounds, string description, int offset)
        {
            if (description == "")
            {
                return;
            }

            int x = propBounds.X + 5;
            int y = propBounds.Y + 5 + offset * ITEM_FONT.Height;
            Rectangle r = new Rectangle(x + 100, y, propBounds.Right - x - 100, propBounds.Bottom - y);

            g.DrawString("Description: ", ITEM_FONT, ITEM_FONT_BRUSH, x, y);
            g.DrawString(description, ITEM_FONT, ITEM_FONT_BRUSH, r);
        }
        /// <summary>
        /// Draws one item: the entry marker for Profile and Template entry items, the type's shape
        /// filled by FilterState, the selected and hover overlays, the outline and, when labels are
        /// on, the subject centred below the shape.
        /// </summary>
        private void DrawItem(Item item, Graphics g, bool IgnoreView = false)
        {
            Rectangle bounds = GetItemBounds(item, IgnoreView);
            Brush backBrush;
            Pen outline = ITEM_OUTLINE_NORMAL;
            // File workflows never get the entry marker.
            if ((wfType == WorkflowType.Profile || wfType == WorkflowType.Template) && item.EntryItem)
            {
                Pen LineBase = LINE_ENTRY;
                LineBase.Width = LINE_STANDARD_WIDTH;
                Point p1 = new Point(bounds.X + bounds.Width / 2, bounds.Y);
                Point p2 = p1;
                p2.Offset(LINE_ENTRY_OFFSET);
                g.DrawLine(LineBase, p2, p1);

                Point pt1 = p1;
                Point pt2 = p1;
                pt1.Offset(-10, -10);
                pt2.Offset(10, -10);
                LineBase.Width = 1;
                g.FillPolygon(ITEM_FILL_STANDARD, new Point[] { p1, pt1, pt2 });
                g.DrawPolygon(LineBase, new Point[] { p1, pt1, pt2 });
            }
            // Fill by state: Current is light blue, Completed light green, Unreachable yellow, and
            // every other state white.
            switch (item.FilterState)
            {
                case FilterType.Current:
                    backBrush = ITEM_FILL_ADDED;
                    break;
                case FilterType.Completed:
                    backBrush = ITEM_FILL_COMPLETED;
                    break;
                case FilterType.Potential:
                    backBrush = ITEM_FILL_STANDARD;
                    break;
                case FilterType.Unreachable:
                    backBrush = ITEM_FILL_UNREACHABLE;
                    break;
                case FilterType.ForceView:
                default:
                    backBrush = ITEM_FILL_STANDARD;
                    break;
            }

            Point[] iPts = new Point[] { };
            switch (item.Type)
            {
                case ItemType.Basic:
                    g.FillEllipse(backBrush, bounds);
                    if (SelectedItems.Contains(item)) g.FillEllipse(ITEM_HIGHLIGHT_SELECTED, bounds);
                    if (CItem == item) g.FillEllipse(ITEM_HIGHLIGHT_HOVER, bounds);
                    g.DrawEllipse(outline, bounds);
                    break;
                case ItemType.Input:
                    iPts = new Point[4];
                    iPts[0] = new Point(bounds.X, bounds.Y + bounds.Height / 2);
                    iPts[1] = new Point(bounds.X + bounds.Width / 2, bounds.Y);
                    iPts[2] = new Point(bounds.Right, bounds.Y + bounds.Height / 2);
                    iPts[3] = new Point(bounds.X + bounds.Width / 2, bounds.Bottom);
                    g.FillPolygon(backBrush, iPts);
                    if (SelectedItems.Contains(item)) g.FillPolygon(ITEM_HIGHLIGHT_SELECTED, iPts);
                    if (CItem == item) g.FillPolygon(ITEM_HIGHLIGHT_HOVER, iPts);
                    g.DrawPolygon(outline, iPts);
                    break;
                case ItemType.Question:
                    iPts = new Point[3];
                    iPts[0] = new Point(bounds.X + bounds.Width / 2, bounds.Y);
                    iPts[1] = new Point(bounds.Right, bounds.Bottom);
                    iPts[2] = new Point(bounds.X, bounds.Bottom);
                    g.FillPolygon(backBrush, iPts);
                    if (SelectedItems.Contains(item)) g.FillPolygon(ITEM_HIGHLIGHT_SELECTED, iPts);
                    if (CItem == item) g.FillPolygon(ITEM_HIGHLIGHT_HOVER, iPts);
                    g.DrawPolygon(outline, iPts);
                    break;
                case ItemType.Comparison:
                    iPts = new Point[5];
                    iPts[0] = new Point(bounds.X + bounds.Width / 2, bounds.Y);
                    iPts[1] = new Point(bounds.Right, bounds.Y + (int)(bounds.Height * 0.4));
                    iPts[2] = new Point(bounds.X + (int)(bounds.Width * 0.8), bounds.Bottom);
                    iPts[3] = new Point(bounds.X + (int)(bounds.Width * 0.2), bounds.Bottom);
                    iPts[4] = new Point(bounds.X, bounds.Y + (int)(bounds.Height * 0.4));
                    g.FillPolygon(backBrush, iPts);
                    if (SelectedItems.Contains(item)) g.FillPolygon(ITEM_HIGHLIGHT_SELECTED, iPts);
                    if (CItem == item) g.FillPolygon(ITEM_HIGHLIGHT_HOVER, iPts);
                    g.DrawPolygon(outline, iPts);
                    break;
                case ItemType.Document:
                    iPts = new Point[4];
                    iPts[0] = new Point(bounds.X, bounds.Y);
                    iPts[1] = new Point(bounds.Right, bounds.Y);
                    iPts[2] = new Point(bounds.Right, bounds.Bottom);
                    iPts[3] = new Point(bounds.X, bounds.Bottom);
                    g.FillPolygon(backBrush, iPts);
                    if (SelectedItems.Contains(item)) g.FillPolygon(ITEM_HIGHLIGHT_SELECTED, iPts);
                    if (CItem == item) g.FillPolygon(ITEM_HIGHLIGHT_HOVER, iPts);
                    g.DrawPolygon(outline, iPts);
                    break;
                case ItemType.Automatic:
                    iPts = new Point[4];
                    iPts[0] = new Point(bounds.X + bounds.Width / 4, bounds.Y);
                    iPts[1] = new Point(bounds.Right - bounds.Width / 4, bounds.Y);
                    iPts[2] = new Point(bounds.Right - bounds.Width / 4, bounds.Bottom);
                    iPts[3] = new Point(bounds.X + bounds.Width / 4, bounds.Bottom);
                    g.FillPolygon(backBrush, iPts);
                    if (SelectedItems.Contains(item)) g.FillPolygon(ITEM_HIGHLIGHT_SELECTED, iPts);
                    if (CItem == item) g.FillPolygon(ITEM_HIGHLIGHT_HOVER, iPts);
                    // Automatic is the only type drawn with the dashed outline.
                    g.DrawPolygon(ITEM_OUTLINE_AUTO, iPts);

                    break;
            }

            if (bShowLabels)
            {
                Rectangle itemBounds = GetItemBounds(item, IgnoreView);
                SizeF labelSize = g.MeasureString(item.Subject, ITEM_FONT);
                // The label is centred under the shape, 2 pixels below its bottom, over a
                // translucent white box sized to the text.
                Point ptText = new Point((int)(itemBounds.X + itemBounds.Width / 2 - labelSize.Width / 2), itemBounds.Bottom + STR_OFFSET);
                g.FillRectangle(ITEM_LABEL_FILL, new RectangleF(ptText, labelSize));
                g.DrawString(item.Subject, ITEM_FONT, ITEM_FONT_BRUSH, ptText);
            }
        }

        
        /// <summary>
        /// Walks the link's segments from its start point, drawing each with a pen chosen by link
        /// type and hover state. It then puts an arrowhead on the first segment whose end lands
        /// inside the child's box; a path that never reaches that box gets no arrowhead.
        /// </summary>
        private void DrawLink(Link link, Graphics g)
        {
            Rectangle pItem = GetItemBounds(link.Parent, false);
            Rectangle cItem = GetItemBounds(link.Child, false);
            Point pStart = new Point((int)((link.Parent.Location.X + pView.X) * dZoom), (int)((link.Parent.Location.Y + pView.Y) * dZoom));
            Size pOffset = GetLinkOffset(link.Parent.Type);
            if (link.Type == LinkType.True)
            {
                pStart.Offset((int)(-pOffset.Width * dZoom), (int)(pOffset.Height * dZoom));
            }
            else if (link.Type == LinkType.False)
            {
                pStart.Offset((int)(pOffset.Width * dZoom), (int)(pOffset.Height * dZoom));
            }
            // The first segment overwrites pEnd's starting value, so a link with no segments draws
            // nothing.
            Point pEnd = new Point((int)((link.Child.Location.X + pView.X) * dZoom), (int)((link.Child.Location.Y + pView.Y) * dZoom));

            Point pCurrent = pStart;
            LinkLine PossibleLine = null;
            Point PossiblePoint = new Point();
            foreach (LinkLine line in link.Lines)
            {
                if (line.Orientation == LinkLine.LineOrientation.Vertical)
                {
                    pEnd.X = pCurrent.X;
                    pEnd.Y = pCurrent.Y + (int)(line.Length * dZoom);
                }
                else
                {
                    pEnd.Y = pCurrent.Y;
                    pEnd.X = pCurrent.X + (int)(line.Length * dZoom);
                }
                Pen LineBase;
                if (link.Type == LinkType.True)
                {
                    LineBase = LINE_TRUE;
                }
                else if (link.Type == LinkType.False)
                {
                    LineBase = LINE_FALSE;
                }
                else
                {
                    LineBase = LINE_STANDARD;
                }
                // Hover emphasis: the hovered segment is widest with flat ends, and the rest of
                // its link, along with every link leaving the hovered item, is medium width.
                if (CLine == line)
                {
                    LineBase.Width = LINE_HOVER_WIDTH;
                    LineBase.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                    LineBase.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
                }
                else if ((CLine != null && CLine._link == link) || (CItem != null && link.Parent == CItem))
                {
                    LineBase.Width = LINK_HOVER_WIDTH;
                    LineBase.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                    LineBase.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                }
                else
                {
                    LineBase.Width = LINE_STANDARD_WIDTH;
                    LineBase.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                    LineBase.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                }
                g.DrawLine(LineBase, pCurrent, pEnd);
                // Loop links get a translucent white pass over each segment, which lightens their
                // colour.
                if (link.Loop)
                {
                    Pen LineSelect = new Pen(Color.FromArgb(128, Color.White), LineBase.Width);
                    LineSelect.StartCap = LineBase.StartCap;
                    LineSelect.EndCap = LineBase.EndCap;

                    g.DrawLine(LineSelect, pCurrent, pEnd);
                    LineSelect.Dispose();
                }
                // Only the first segment ending inside the child's box gets the arrowhead, even if
                // later segments come back into it.
                Rectangle chb = GetItemBounds(line._link.Child, false);
                if (chb.Contains(pEnd) && PossibleLine == null)
                {
                    PossibleLine = line;
                    PossiblePoint = pEnd;
                }
                pCurrent = pEnd;
            }
            if (PossibleLine != null)
            {
                Point iPoint = PossiblePoint;
                Point a;
                Point b;
                // The tip is pulled back from the segment's end by half the child's size, against
                // the direction of travel, and the two barbs sit 10 * dZoom pixels further back.
                // For a downward segment ending at the child's centre, the tip lands on the
                // child's top edge.
                if (PossibleLine.Orientation == LinkLine.LineOrientation.Vertical)
                {
                    if (PossibleLine.Length >= 0)
                    {
                        iPoint.Offset(0, -cItem.Height / 2);
                        a = iPoint;
                        b = iPoint;
                        a.Offset((int)(-10 * dZoom), (int)(-10 * dZoom));
                        b.Offset((int)(10 * dZoom), (int)(-10 * dZoom));
                    }
                    else
                    {
                        iPoint.Offset(0, cItem.Height / 2);
                        a = iPoint;
                        b = iPoint;
                        a.Offset((int)(-10 * dZoom), (int)(10 * dZoom));
                        b.Offset((int)(10 * dZoom), (int)(10 * dZoom));
                    }
                }
                else
                {
                    if (PossibleLine.Length >= 0)
                    {
                        iPoint.Offset(-cItem.Width / 2, 0);
                        a = iPoint;
                        b = iPoint;
                        a.Offset((int)(-10 * dZoom), (int)(-10 * dZoom));
                        b.Offset((int)(-10 * dZoom), (int)(10 * dZoom));
                    }
                    else
                    {
                        iPoint.Offset(cItem.Width / 2, 0);
                        a = iPoint;
                        b = iPoint;
                        a.Offset((int)(10 * dZoom), (int)(-10 * dZoom));
                        b.Offset((int)(10 * dZoom), (int)(10 * dZoom));
                    }
                }
                Pen LineBase;
                if (link.Type == LinkType.True)
                {
                    LineBase = LINE_TRUE;
                }
                else if (link.Type == LinkType.False)
                {
                    LineBase = LINE_FALSE;
                }
                else
                {
                    LineBase = LINE_STANDARD;
                }
                LineBase.Width = 1;
                // The arrow style shows the child's WaitType: All draws an open chevron,
                // AllReachable a triangle filled in the link colour, and any other value a
                // white-filled triangle.
                if (link.Child.WaitType == WaitType.All)
                {
                    g.DrawLines(new Pen(LineBase.Color, LINE_STANDARD_WIDTH), new Point[] { iPoint, a, iPoint, b });
                }
                else if (link.Child.WaitType == WaitType.AllReachable)
                {
                    g.FillPolygon(new SolidBrush(LineBase.Color), new Point[] { iPoint, a, b });
                    g.DrawPolygon(LineBase, new Point[] { iPoint, a, b });
                }
                else
                {
                    g.FillPolygon(Canvas.ITEM_FILL_STANDARD, new Point[] { iPoint, a, b });
                    g.DrawPolygon(LineBase, new Point[] { iPoint, a, b });
                }
            }
        }

        /// <summary>
        /// Shows the item menu after choosing which entries apply. Connect, add-to-file, execute
        /// and undo all need exactly one selected item.
        /// </summary>
        private void ShowItemMenu(Item item, Point location)
        {
            pMenuLocation = location;
            mnuConnect.Visible = SelectedItems.Count == 1;
            // Add to File appears only in File workflows and for items with no task details yet.
            // Execute appears only for items whose details are not yet completed.
            bool addToFile = SelectedItems.Count == 1 && item.DradevoData.HasValue == false && wfType == WorkflowType.File;
            if (addToFile)
            {
                mnuAddToFile.Text = "Add to File \"" + wfID + "\"";
                mnuAddToFile.Visible = true;
            }
            else
            {
                mnuAddToFile.Visible = false;
            }
            bool execItem = SelectedItems.Count == 1 && item.DradevoData.HasValue && item.DradevoData.Value.Completed == false;
            mnuExecute.Visible = execItem;
            // Undo Completion is offered only for a completed item none of whose children are
            // completed, so a completion can only be undone from the end of the completed chain.
            bool undoExec = SelectedItems.Count == 1 && item.DradevoData.HasValue && item.DradevoData.Value.Completed;
            foreach (Link link in Links)
            {
                if ((link.Parent == item) && (link.Child.DradevoData.HasValue && link.Child.DradevoData.Value.Completed))
                {
                    undoExec = false;
                }
            }
            mnuUncomplete.Visible = undoExec;
            // The separator shows only when one of the file entries above it does.
            mnuSepFile.Visible = (addToFile || execItem || undoExec);
            cmItem.Show(this, location);
        }
        private void ShowLineMenu(LinkLine line, Point location)
        {
            pMenuLocation = location;
            // True and False choices appear only for parents that can branch (Question,
            // Comparison, Automatic), and their ticks show the current link type.
            if (line._link.Parent.Type == ItemType.Question || line._link.Parent.Type == ItemType.Comparison || line._link.Parent.Type == ItemType.Automatic)
            {
                mnuTrueLink.Visible = true;
                mnuFalseLink.Visible = true;
                toolStripSeparator3.Visible = true;
                if (line._link.Type == LinkType.True)
                {
                    mnuTrueLink.Checked = true;
                    mnuFalseLink.Checked = false;
                }
                else if (line._link.Type == LinkType.False)
                {
                    mnuTrueLink.Checked = false;
                    mnuFalseLink.Checked = true;
                }
                else
                {
                    mnuTrueLink.Checked = false;
                    mnuFalseLink.Checked = false;
                }
            }
            else
            {
                mnuTrueLink.Visible = false;
                mnuFalseLink.Visible = false;
                toolStripSeparator3.Visible = false;
            }
            cmLinkLine.Show(this, location);
        }
        /// <summary>
        /// The tick shows the current label setting each time the menu opens.
        /// </summary>
        private void ShowCanvasMenu(Point location)
        {
            pMenuLocation = location;
            mnuShowLabels.Checked = bShowLabels;
            cmCanvas.Show(this, location);
        }

        /// <summary>
        /// Acts on CItem, the item hovered when the menu opened; the menu is hidden before any
        /// dialog opens.
        /// </summary>
        private void cmItem_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            cmItem.Hide();
            if (CItem != null)
            {
                if (e.ClickedItem == mnuItemProperties)
                {
                    // Open an item properties dialog
                    bNoRefresh = true;
                    if (CItem.ShowProperties() == DialogResult.OK)
                    {
                        CItem.MaybeExecuteItemInDradeVo();
                    }
                    bNoRefresh = false;
                }
                else if (e.ClickedItem == mnuDelete)
                {
                    // Delete the item
                    DeleteSelected();
                    bUpdated = true;
                }
                else if (e.ClickedItem == mnuConnect)
                {
                    // Create a new link
                    ConnectingItem = CItem;
                }
                else if (e.ClickedItem == mnuAddToFile)
                {
                    // A second add is refused with a message. After adding, items marked
                    // ShowInOutlook also get an OutlookID saved into their details.
                    if (wfType == WorkflowType.File)
                    {
                        // Add this item to the current file
                        if (CItem.DradevoData.HasValue)
                        {
                            bNoRefresh = true;
                            MessageBox.Show("This item is already on file \"" + wfID + "\"");
                            bNoRefresh = false;
                        }
                        else
                        {
                            AddToCurrentFile(CItem);
                            if (CItem.ShowInOutlook)
                            {
                                DradevoDetails tdtl = CItem.DradevoData.Value;
                                tdtl.OutlookID = OutlookClient.SaveOutlookItem(tdtl);
                                CItem.DradevoData = tdtl;
                                CItem.DradevoData.Value.SaveDetails();
                            }
                            bUpdated = true;
                        }
                    }
                }
                else if (e.ClickedItem == mnuExecute)
                {
                    // Execute the item
                    if (CItem.FilterState == FilterType.Current)
                    {
                        // Only Current items can be executed; the command goes out as three
                        // strings: WORKFLOW, EXECUTE_ITEM and the item's ID. Completed items and
                        // items not on the file get a message instead.
                        MessageComm.BringDradeVoToFront();
                        MessageComm.SendToDradeVo(new[] { "WORKFLOW", "EXECUTE_ITEM", CItem.IDSeq.ToString() }, true);
                    }
                    else if (CItem.FilterState == FilterType.Completed)
                    {
                        bNoRefresh = true;
                        MessageBox.Show("This item has already been completed.");
                        bNoRefresh = false;
                    }
                    else
                    {
                        bNoRefresh = true;
                        MessageBox.Show("You cannot execute this item because it is not currently on the file. Try adding it first.");
                        bNoRefresh = false;
                    }
                }
                else if (e.ClickedItem == mnuUncomplete)
                {
                    bNoRefresh = true;
                    // The warning text depends on whether the item bills time and whether it has a
                    // template, so the user is told which records will remain.
                    bool timeItem = CItem.BillingOptions.TimeItem.TimeScaleType != TimeScaleType.None;
                    bool document = CItem.TemplateID != 0;
                    string message = "";
                    if (timeItem && document)
                    {
                        message = "Are you sure you want to undo the completion of this item?\r\n\r\nBoth a Timesheet and a Document were created when this item was executed.  They will NOT be removed.";
                    }
                    else if (timeItem)
                    {
                        message = "Are you sure you want to undo the completion of this item?\r\n\r\nA Timesheet was created when this item was executed.  It will NOT be removed.";
                    }
                    else if (document)
                    {
                        message = "Are you sure you want to undo the completion of this item?\r\n\r\nA Document was created when this item was executed.  It will NOT be removed.";
                    }
                    else
                    {
                        message = "Are you sure you want to undo the completion of this item?";
                    }
                    if (MessageBox.Show(message, "Confirm Uncomplete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // After the database call, the local copy is marked not completed at 0%,
                        // and every direct child loses its task details. The panel is invalidated
                        // at once rather than through bUpdated.
                        SQLClient.UncompleteItem(CItem.IDSeq);
                        DradevoDetails dtl = CItem.DradevoData.Value;
                        dtl.Completed = false;
                        dtl.PercentComplete = 0;
                        CItem.DradevoData = dtl;
                        foreach (Link link in Links)
                        {
                            if (link.Parent == CItem)
                            {
                                link.Child.DradevoData = null;
                            }
                        }
                        this.Invalidate();
                    }
                    bNoRefresh = false;
                }
                else if (e.ClickedItem == mnuCreateTemplate)
                {
                    // Creates a template from the selection. Each selected item is saved under the
                    // new template's ID, and only links with both ends selected are saved, with
                    // true; SaveLayout then saves the whole canvas again with 0 and false.
                    bNoRefresh = true;
                    WorkflowManager.Forms.CreateTemplateForm form = new WorkflowManager.Forms.CreateTemplateForm();
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        Template newTemplate = new Template(form.txtName.Text, form.txtDescription.Text, form.cboProfType.SelectedValue.ToString());
                        newTemplate.SaveTemplate();
                        foreach (Item item in SelectedItems)
                        {
                            item.SaveItem(newTemplate.IDSeq);
                        }

                        foreach (Link link in Links)
                        {
                            if (SelectedItems.Contains(link.Parent) && SelectedItems.Contains(link.Child))
                            {
                                link.SaveLink(true);
                            }
                        }
                        SaveLayout();
                    }
                    bNoRefresh = false;
                }
            }
        }

        /// <summary>
        /// Acts on CLine, the segment hovered when the menu opened.
        /// </summary>
        private void cmLinkLine_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == mnuDeleteLink)
            {
                // Delete the link
                Links.Remove(CLine._link);
                CLine._link.DeleteLink();
                bUpdated = true;
            }
            else if (e.ClickedItem == mnuResetLink)
            {
                // Reset the link segments
                CLine._link.ResetControlPoints();
                bUpdated = true;
            }
            else if (e.ClickedItem == mnuTrueLink)
            {
                // Choosing the type a link already has switches it back to Standard. The start
                // point depends on the type (see GetLinkOffset), so the segments are reset after
                // every change.
                if (CLine._link.Type == LinkType.True)
                {
                    CLine._link.Type = LinkType.Standard;
                }
                else
                {
                    CLine._link.Type = LinkType.True;
                }
                CLine._link.ResetControlPoints();
                bUpdated = true;
            }
            else if (e.ClickedItem == mnuFalseLink)
            {
                if (CLine._link.Type == LinkType.False)
                {
                    CLine._link.Type = LinkType.Standard;
                }
                else
                {
                    CLine._link.Type = LinkType.False;
                }
                CLine._link.ResetControlPoints();
                bUpdated = true;
            }
        }

        private void cmCanvas_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == mnuClear)
            {
                bNoRefresh = true;
                // Clear empties only the in-memory lists; no delete method is called on the items
                // or links.
                if (MessageBox.Show("Are you sure you want to delete all items? This action cannot be undone.", "Confirm Clear", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Items.Clear();
                    Links.Clear();
                    bUpdated = true;
                }
                bNoRefresh = false;
            }
            else if (e.ClickedItem == mnuImportTemplate)
            {
                string query;
                // Single quotes in the ID are doubled so it stays inside the SQL string literal,
                // and a null ID becomes an empty string.
                string safeID = (wfID ?? "").Replace("'", "''");
                // Template choices are filtered. A file sees templates with no profile type or
                // with the file's own profile type; a profile sees templates with no type or with
                // that type; any other workflow sees them all.
                if (wfType == WorkflowType.File)
                {
                    query = "Select IDSEQ, NAME, DESCRIPTION, PROF_TYPE\r\nFROM WorkflowTemplates\r\nWHERE ISNULL(PROF_TYPE, '') = ''\r\nOR PROF_TYPE = (SELECT PROF_TYPE FROM Files WHERE FILE_CODE = '" + safeID + "')";
                }
                else if (wfType == WorkflowType.Profile)
                {
                    query = "SELECT IDSEQ, NAME, DESCRIPTION, PROF_TYPE\r\nFROM WorkflowTemplates\r\nWHERE ISNULL(PROF_TYPE, '') = ''\r\nOR PROF_TYPE = '" + safeID + "'";
                }
                else
                {
                    query = "SELECT IDSEQ, NAME, DESCRIPTION, PROF_TYPE\r\nFROM WorkflowTemplates";
                }
                // Each row picked in the lookup is imported in turn, using its first column as the
                // template ID.
                foreach (object[] row in WorkflowManager.Forms.LookupForm.Lookup(new[] {"IDSEQ"}, query, new[] {"", "Name", "Description", "Profile"}, new[] {0, 100, 0, -1}))
                {
                    SQLClient.ImportTemplateItems((int)row[0], this);
                }
                bUpdated = true;
            }
            else if (e.ClickedItem == mnuShowLabels)
            {
                bShowLabels = !bShowLabels;
                mnuShowLabels.Checked = !bShowLabels;
                bUpdated = true;
            }
        }
        #endregion

        /// <summary>
        /// Keeps the scroll bars along the bottom and right of the drawing area, to the right of
        /// the 90-pixel palette.
        /// </summary>
        private void Canvas_SizeChanged(object sender, EventArgs e)
        {
            hScrollBar1.Location = new Point(ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2 + 1, ClientSize.Height - hScrollBar1.Height);
            hScrollBar1.Width = ClientSize.Width - (ITEM_SIZE.Width + ITEM_PALETTE_SPACE.Width * 2 + 1) - vScrollBar1.Width;
            vScrollBar1.Location = new Point(ClientSize.Width - vScrollBar1.Width, 0);
            vScrollBar1.Height = ClientSize.Height - hScrollBar1.Height;
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip cmItem;
        private System.Windows.Forms.ToolStripMenuItem mnuItemProperties;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        private System.Windows.Forms.ToolStripSeparator mnuSepProperties;
        private System.Windows.Forms.ToolStripMenuItem mnuConnect;
        private System.Windows.Forms.ContextMenuStrip cmLinkLine;
        private System.Windows.Forms.ToolStripMenuItem mnuResetLink;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteLink;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuTrueLink;
        private System.Windows.Forms.ToolStripMenuItem mnuFalseLink;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuAddToFile;
        private System.Windows.Forms.ToolStripSeparator mnuSepFile;
        private System.Windows.Forms.ToolStripMenuItem mnuExecute;
        private System.Windows.Forms.ContextMenuStrip cmCanvas;
        private System.Windows.Forms.ToolStripMenuItem mnuClear;
        private System.Windows.Forms.ToolStripMenuItem mnuCreateTemplate;
        private System.Windows.Forms.ToolStripMenuItem mnuImportTemplate;
        private System.Windows.Forms.ToolStripMenuItem mnuShowLabels;
        private System.Windows.Forms.ToolStripMenuItem mnuUncomplete;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.HScrollBar hScrollBar1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // FRAME_TIMER is shared by every canvas, so this canvas takes its own handler off it.
            FRAME_TIMER.Tick -= new EventHandler(FRAME_TIMER_Tick);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three context menus and the two hidden scroll bars, and wires up the paint,
        /// size and mouse handlers that drive the canvas.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuExecute = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUncomplete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSepFile = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCreateTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSepProperties = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmLinkLine = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteLink = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuTrueLink = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFalseLink = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuResetLink = new System.Windows.Forms.ToolStripMenuItem();
            this.cmCanvas = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.cmItem.SuspendLayout();
            this.cmLinkLine.SuspendLayout();
            this.cmCanvas.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmItem
            // 
            this.cmItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExecute,
            this.mnuUncomplete,
            this.mnuAddToFile,
            this.mnuSepFile,
            this.mnuCreateTemplate,
            this.mnuConnect,
            this.mnuDelete,
            this.mnuSepProperties,
            this.mnuItemProperties});
            this.cmItem.Name = "cmItem";
            this.cmItem.Size = new System.Drawing.Size(171, 198);
            this.cmItem.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmItem_ItemClicked);
            // 
            // mnuExecute
            // 
            this.mnuExecute.Name = "mnuExecute";
            this.mnuExecute.Size = new System.Drawing.Size(170, 22);
            this.mnuExecute.Text = "Execute";
            // 
            // mnuUncomplete
            // 
            this.mnuUncomplete.Name = "mnuUncomplete";
            this.mnuUncomplete.Size = new System.Drawing.Size(170, 22);
            this.mnuUncomplete.Text = "Undo Completion";
            // 
            // mnuAddToFile
            // 
            this.mnuAddToFile.Name = "mnuAddToFile";
            this.mnuAddToFile.Size = new System.Drawing.Size(170, 22);
            this.mnuAddToFile.Text = "Add to File";
            // 
            // mnuSepFile
            // 
            this.mnuSepFile.Name = "mnuSepFile";
            this.mnuSepFile.Size = new System.Drawing.Size(167, 6);
            // 
            // mnuCreateTemplate
            // 
            this.mnuCreateTemplate.Name = "mnuCreateTemplate";
            this.mnuCreateTemplate.Size = new System.Drawing.Size(170, 22);
            this.mnuCreateTemplate.Text = "Create Template";
            // 
            // mnuConnect
            // 
            this.mnuConnect.Name = "mnuConnect";
            this.mnuConnect.Size = new System.Drawing.Size(170, 22);
            this.mnuConnect.Text = "Connect to Item";
            // 
            // mnuDelete
            // 
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(170, 22);
            this.mnuDelete.Text = "Delete";
            // 
            // mnuSepProperties
            // 
            this.mnuSepProperties.Name = "mnuSepProperties";
            this.mnuSepProperties.Size = new System.Drawing.Size(167, 6);
            // 
            // mnuItemProperties
            // 
            this.mnuItemProperties.Name = "mnuItemProperties";
            this.mnuItemProperties.Size = new System.Drawing.Size(170, 22);
            this.mnuItemProperties.Text = "Properties";
            // 
            // cmLinkLine
            // 
            this.cmLinkLine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteLink,
            this.toolStripSeparator2,
            this.mnuTrueLink,
            this.mnuFalseLink,
            this.toolStripSeparator3,
            this.mnuResetLink});
            this.cmLinkLine.Name = "cmLinkLine";
            this.cmLinkLine.Size = new System.Drawing.Size(183, 104);
            this.cmLinkLine.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmLinkLine_ItemClicked);
            // 
            // mnuDeleteLink
            // 
            this.mnuDeleteLink.Name = "mnuDeleteLink";
            this.mnuDeleteLink.Size = new System.Drawing.Size(182, 22);
            this.mnuDeleteLink.Text = "Remove Link";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
            // 
            // mnuTrueLink
            // 
            this.mnuTrueLink.CheckOnClick = true;
            this.mnuTrueLink.Name = "mnuTrueLink";
            this.mnuTrueLink.Size = new System.Drawing.Size(182, 22);
            this.mnuTrueLink.Text = "\"True\" Link";
            // 
            // mnuFalseLink
            // 
            this.mnuFalseLink.CheckOnClick = true;
            this.mnuFalseLink.Name = "mnuFalseLink";
            this.mnuFalseLink.Size = new System.Drawing.Size(182, 22);
            this.mnuFalseLink.Text = "\"False\" Link";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(179, 6);
            // 
            // mnuResetLink
            // 
            this.mnuResetLink.Name = "mnuResetLink";
            this.mnuResetLink.Size = new System.Drawing.Size(182, 22);
            this.mnuResetLink.Text = "Reset Link Segments";
            // 
            // cmCanvas
            // 
            this.cmCanvas.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuClear,
            this.mnuImportTemplate,
            this.mnuShowLabels});
            this.cmCanvas.Name = "cmCanvas";
            this.cmCanvas.Size = new System.Drawing.Size(164, 70);
            this.cmCanvas.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmCanvas_ItemClicked);
            // 
            // mnuClear
            // 
            this.mnuClear.Name = "mnuClear";
            this.mnuClear.Size = new System.Drawing.Size(163, 22);
            this.mnuClear.Text = "Clear";
            // 
            // mnuImportTemplate
            // 
            this.mnuImportTemplate.Name = "mnuImportTemplate";
            this.mnuImportTemplate.Size = new System.Drawing.Size(163, 22);
            this.mnuImportTemplate.Text = "Import Template";
            // 
            // mnuShowLabels
            // 
            this.mnuShowLabels.CheckOnClick = true;
            this.mnuShowLabels.Name = "mnuShowLabels";
            this.mnuShowLabels.Size = new System.Drawing.Size(163, 22);
            this.mnuShowLabels.Text = "Show Labels";
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(0, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 80);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.Visible = false;
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(80, 17);
            this.hScrollBar1.TabIndex = 0;
            this.hScrollBar1.Visible = false;
            // 
            // Canvas
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.hScrollBar1);
            this.Size = new System.Drawing.Size(500, 500);
            this.SizeChanged += new System.EventHandler(this.Canvas_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Canvas_Paint);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseUp);
            this.cmItem.ResumeLayout(false);
            this.cmLinkLine.ResumeLayout(false);
            this.cmCanvas.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
