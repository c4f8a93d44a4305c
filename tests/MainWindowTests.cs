using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using digiCardResort.Properties;
using Microsoft.VisualBasic.ApplicationServices;
using ObveRix.Utilities;
using Xunit;

namespace digiCardResort.Tests
{
    /// <summary>
    /// The side bar's layouts and a hotel panel's move and rotation, in the main window
    /// as MyApplication's startup builds it. The side bar items and the hotel panel are driven
    /// through their own mouse handlers, at the places of their buttons.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        Wizard wizard;

        public void Dispose()
        {
            Ui.Invoke(() =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    box.DialogResult = DialogResult.Cancel;
                if (wizard != null)
                {
                    // Closes the hotel panels, whose polling would otherwise go on.
                    Diagram.LayoutDiagram = null;
                    wizard.Dispose();
                }
            });
        }

        [Fact]
        public void AddTakesTheLowestFreeNameAndStartsRenamingIt()
        {
            // "layout 2" takes index 2 whatever its case, and 3 is free below 4.
            Start(new Layout("Layout 1"), new Layout("layout 2"), new Layout("Layout 4"));

            Click(Ui.Field<SideBarItem>(wizard, "sideBarItemLayouts"), 0);

            AssertLayouts("Layout 1", "layout 2", "Layout 4", "Layout 3");
            SideBarLayoutItem item = Item("Layout 3");
            Ui.Invoke(() =>
            {
                Assert.True(item.IsSelected);
                Assert.Same(item.LayoutDiagram, Diagram.LayoutDiagram);
                Assert.Equal("Layout 3", Properties.Settings.Default.CurrentLayoutName);
                Assert.True(item.EditTextbox.Visible);
                Assert.Equal("Layout 3", item.EditTextbox.Text);
                Assert.Null(item.Button3);
            });
            Assert.Equal(new[] { "Layout 1", "layout 2", "Layout 4", "Layout 3" }, Saved().Select(l => l.Name));
        }

        [Fact]
        public void RenameRefusesANameInUseAndAllowsAChangeOfCase()
        {
            Start(new Layout("Layout 1"), new Layout("Layout 2"));
            SideBarLayoutItem item = Item("Layout 2");

            // Close drops what was typed.
            Click(item, 0);
            Ui.Invoke(() => item.EditTextbox.Text = "Other");
            Click(item, 1);
            Assert.False(Ui.Invoke(() => item.EditTextbox.Visible));
            AssertLayouts("Layout 1", "Layout 2");

            Click(item, 0);
            Ui.Invoke(() => item.EditTextbox.Text = "layout 1");
            Click(item, 0, DialogResult.OK);
            AssertLayouts("Layout 1", "Layout 2");
            Assert.True(Ui.Invoke(() => item.EditTextbox.Visible));

            Ui.Invoke(() => item.EditTextbox.Text = "LAYOUT 2");
            Click(item, 0);
            AssertLayouts("Layout 1", "LAYOUT 2");
            Ui.Invoke(() =>
            {
                Assert.False(item.EditTextbox.Visible);
                Assert.NotNull(item.Button3);
                Assert.Null(Ui.Field<SideBarLayoutItem>(wizard, "sideBarEditLayoutItem"));
            });

            // The current layout name follows a rename of the layout shown.
            SideBarLayoutItem shown = Item("Layout 1");
            Ui.Invoke(shown.PerformClick);
            Click(shown, 0);
            Ui.Invoke(() => shown.EditTextbox.Text = "South Gate");
            Click(shown, 0);
            AssertLayouts("South Gate", "LAYOUT 2");
            Assert.Equal("South Gate", Properties.Settings.Default.CurrentLayoutName);
            Assert.Equal(new[] { "South Gate", "LAYOUT 2" }, Saved().Select(l => l.Name));
        }

        [Fact]
        public void DeletingTheLastLayoutAsksFirstAndReplacesItWithAFreshOne()
        {
            var plant = new Layout("Plant");
            plant.Hotels.Add(new Hotel("127.0.2.1", new Point(10, 10)));
            Start(plant);
            SideBarLayoutItem item = Item("Plant");

            Assert.Contains("Plant", Click(item, 1, DialogResult.No));
            AssertLayouts("Plant");

            Click(item, 1, DialogResult.Yes);
            AssertLayouts("Layout 1");
            Layout fresh = UserSettings.Default.Layouts[0];
            Assert.Empty(fresh.Hotels);
            Assert.Same(item, Item("Layout 1"));
            Assert.Same(fresh, Ui.Invoke(() => Diagram.LayoutDiagram));
            Assert.Equal("Layout 1", Properties.Settings.Default.CurrentLayoutName);

            // Selecting the item again, after another view, opens the fresh layout.
            Ui.Invoke(() =>
            {
                Ui.Field<SideBarItem>(wizard, "sideBarItemCompanyCardsSearch").PerformClick();
                item.PerformClick();
                Assert.Same(fresh, Diagram.LayoutDiagram);
                Assert.Equal("Layout 1", Properties.Settings.Default.CurrentLayoutName);
            });
            Assert.Equal("Layout 1", Saved().Single().Name);
        }

        [Fact]
        public void DraggingTheHandleReordersTheLayoutsUpAndDown()
        {
            Start(new Layout("A"), new Layout("B"), new Layout("C"));

            Drag(Item("C"), Item("A"));
            AssertLayouts("C", "A", "B");

            Drag(Item("A"), Item("B"));
            AssertLayouts("C", "B", "A");

            // A release without a move changes nothing.
            Drag(Item("B"), null);
            AssertLayouts("C", "B", "A");
            Assert.Equal(new[] { "C", "B", "A" }, Saved().Select(l => l.Name));
        }

        [Fact]
        public void HotelPanelMovesByItsHandleSnappedWhenSnapIsOnAndRotates()
        {
            var layout = new Layout("Hotels");
            layout.Hotels.Add(new Hotel("127.0.2.1", new Point(100, 100)));
            Start(layout);
            HotelDiagramPanel panel = Ui.Invoke(() => Ui.Field<Panel>(Diagram, "panelDiagram").Controls.OfType<HotelDiagramPanel>().Single());
            Hotel hotel = layout.Hotels[0];

            UserSettings.Default.SnapToGrid = false;
            MoveHotel(panel, 37, 52);
            Assert.Equal(new Point(137, 152), hotel.Position);

            UserSettings.Default.SnapToGrid = true;
            UserSettings.Default.GridSize = 20;
            MoveHotel(panel, 10, -25);
            Assert.Equal(new Point(140, 120), hotel.Position);
            Assert.Equal(new Point(140, 120), Ui.Invoke(() => panel.Location));

            // The rotate button sits 56 pixels left of the right edge, in the top row.
            Ui.Invoke(() => Ui.Call(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, panel.Width - 48, 16, 0)));
            Assert.Equal(Orientations.Portrait, hotel.Orientation);
            Assert.Equal(new Size(160, 510), Ui.Invoke(() => panel.Size));

            Hotel saved = Saved().Single().Hotels.Single();
            Assert.Equal(new Point(140, 120), saved.Position);
            Assert.Equal(Orientations.Portrait, saved.Orientation);
        }

        LayoutDiagramPanel Diagram
        {
            get { return Ui.Field<LayoutDiagramPanel>(wizard, "layoutDiagramPanel"); }
        }

        /// <summary>Starts the main window as the program does, on a user settings file holding these layouts.</summary>
        void Start(params Layout[] layouts)
        {
            File.Delete(Path.Combine(ApplicationInfo.UserDataDirectory, "user.config.json"));
            wizard = Ui.Invoke(() =>
            {
                var application = new MyApplication();
                Ui.Call(application, "MyApplication_Startup", application, null);
                UserSettings.Default.Layouts.AddRange(layouts);
                UserSettings.SaveSettings();
                Ui.Call(application, "OnCreateMainForm");
                var form = (Wizard)typeof(WindowsFormsApplicationBase).GetProperty("MainForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(application);
                form.Show();
                return form;
            });
        }

        /// <summary>The layouts in UserSettings and the side bar's layout rows, from row 2 on, hold these names in this order.</summary>
        void AssertLayouts(params string[] names)
        {
            Assert.Equal(names, UserSettings.Default.Layouts.Select(l => l.Name));
            Ui.Invoke(() =>
            {
                var table = Ui.Field<TableLayoutPanel>(wizard, "tableLayoutSidePanel");
                var rows = new List<SideBarLayoutItem>();
                for (int row = 2; table.GetControlFromPosition(0, row) is SideBarLayoutItem item; row++)
                    rows.Add(item);
                Assert.Equal(names, rows.Select(i => i.Text));
                Assert.Equal(UserSettings.Default.Layouts, rows.Select(i => i.LayoutDiagram));
            });
        }

        SideBarLayoutItem Item(string name)
        {
            return Ui.Invoke(() => Ui.Field<TableLayoutPanel>(wizard, "tableLayoutSidePanel").Controls.OfType<SideBarLayoutItem>().Single(i => i.Text == name));
        }

        /// <summary>The layouts as read back from the user settings file.</summary>
        static List<Layout> Saved()
        {
            UserSettings.LoadSettings();
            return UserSettings.Default.Layouts;
        }

        /// <summary>A left-button event at the middle of the item's button 0, 1 or 2.</summary>
        static MouseEventArgs AtButton(SideBarItem item, int button)
        {
            var bounds = (Rectangle)typeof(SideBarItem).GetMethod("GetButtonBounds", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { button });
            return new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
        }

        /// <summary>
        /// Clicks the item's button and waits for the click to end. The message box that the click
        /// is expected to open is answered and its text returned; an unexpected one fails the wait.
        /// </summary>
        static string Click(SideBarItem item, int button, DialogResult? answer = null)
        {
            bool done = false;
            Ui.Invoke(() => item.BeginInvoke(new Action(() => { Ui.Call(item, "OnMouseClick", AtButton(item, button)); done = true; })));
            string text = null;
            if (answer != null)
            {
                Form box = null;
                Ui.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null);
                text = Ui.Invoke(() =>
                {
                    box.DialogResult = answer.Value;
                    return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                });
            }
            Ui.WaitFor(() => done, 10);
            return text;
        }

        /// <summary>Presses the item's handle (Button3), moves the pointer over the target item (if any) and releases.</summary>
        static void Drag(SideBarLayoutItem item, SideBarLayoutItem target)
        {
            Ui.Invoke(() =>
            {
                MouseEventArgs handle = AtButton(item, 2);
                Ui.Call(item, "OnMouseDown", handle);
                if (target != null)
                {
                    // Wizard finds the row under the pointer itself.
                    Point over = target.PointToScreen(new Point(target.Width / 3, target.Height / 2));
                    Cursor.Position = over;
                    Point local = item.PointToClient(over);
                    Ui.Call(item, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, local.X, local.Y, 0));
                }
                Ui.Call(item, "OnMouseUp", handle);
            });
        }

        /// <summary>Drags the hotel panel by its move button (16 pixels square, 34 from the right, 8 from the top) by dx, dy.</summary>
        static void MoveHotel(HotelDiagramPanel panel, int dx, int dy)
        {
            Ui.Invoke(() =>
            {
                var press = new Point(panel.Width - 26, 16);
                Ui.Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
                Ui.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, press.X + dx, press.Y + dy, 0));
                Ui.Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, press.X + dx, press.Y + dy, 0));
            });
        }
    }
}
