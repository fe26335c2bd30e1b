/*
 * Exercises workflow templates through WorkflowManager's forms and canvas handlers, against the
 * shared database. Each test names its templates with a random tag, so rows left by other tests
 * and runs cannot match. Helpers make template canvases, save items onto them, add links in
 * memory, and select lookup grid rows by IDSEQ. Dialogs are answered in advance through
 * UiDriver.Answer, while private handlers and fields are reached through UiDriver.Call and
 * reflection. The round-trip test compares canvases as sorted one-line descriptions, so the order
 * in which items load does not matter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WorkflowManager;
using WorkflowManager.Forms;
using WorkflowManager.Items;
using Xunit;

namespace Tests
{
    /// <summary>Templates: add and delete in the template lookup, create from a selection, import onto a
    /// workflow, and export to a file and import it back.</summary>
    [Collection("sql")]
    public class TemplateTests
    {
        readonly SqlServerFixture db;

        public TemplateTests(SqlServerFixture db)
        {
            this.db = db;
            // xUnit makes a new instance for each test, so the application is pointed at the
            // fixture's database before every test.
            Wm.Connect(db);
        }


        static string Tag()
        {
            // Eight hex characters from a new GUID, e.g. "3f9a0c1b", appended to names to keep
            // them unique.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static int NewTemplate(string name)
        {
            // Saving assigns IDSEQ, which callers use to load the template or find it in the
            // lookup grid.
            Template template = new Template(name, "", "");
            template.SaveTemplate();
            return template.IDSeq;
        }

        static Canvas TemplateCanvas(int id)
        {
            // Setting wfType and wfID before saving items ties those items to this template;
            // LoadTemplateItems fills in any items it already has.
            Canvas canvas = new Canvas();
            canvas.wfType = Canvas.WorkflowType.Template;
            canvas.wfID = id.ToString();
            SQLClient.LoadTemplateItems(id, canvas);
            return canvas;
        }

        static Item AddItem(Canvas canvas, ItemType type, string subject, int x, int y, Action<Item> set = null)
        {
            // The optional set callback runs before SaveItem, so the values it assigns are stored.
            // The item is added to canvas.Items only after it is saved.
            Item item = new Item(type, canvas) { Subject = subject, Location = new Point(x, y) };
            if (set != null)
                set(item);
            item.SaveItem(0);
            canvas.Items.Add(item);
            return item;
        }

        static void AddLink(Canvas canvas, LinkType type, Item parent, Item child, bool loop = false)
        {
            // Only adds the link to canvas.Links; nothing here saves it.
            canvas.Links.Add(new Link(type, parent, child, loop));
        }

        static bool Listed(LookupForm lookup, int id)
        {
            return lookup.Grid.Rows.Cast<DataGridViewRow>().Any(r => (int)r.Cells["IDSEQ"].Value == id);
        }

        static void Select(LookupForm lookup, params int[] ids)
        {
            // Rows whose IDSEQ is not listed are deselected, so a second call replaces the earlier
            // selection rather than adding to it.
            lookup.Grid.ClearSelection();
            foreach (DataGridViewRow row in lookup.Grid.Rows)
                row.Selected = ids.Contains((int)row.Cells["IDSEQ"].Value);
        }

        static Button Button(LookupForm lookup, string name)
        {
            return UiDriver.Get<Button>(lookup, name);
        }

        static void OpenTemplateLookup(Action<LookupForm> inLookup)
        {
            // The answer is registered before the menu click so that the lookup form the click
            // shows is passed to inLookup. Each callback sets DialogResult, which closes that
            // modal form and lets the click return.
            frmMain main = new frmMain();
            UiDriver.Answer(f => inLookup((LookupForm)f));
            UiDriver.Call(main, "openTemplateToolStripMenuItem_Click", null, EventArgs.Empty);
            main.Dispose();
        }

        /// <summary>All that an export carries of an item, as one line.</summary>
        static string Describe(Item i)
        {
            // A null Inputs or Comparisons is treated as empty, so items without them still give a
            // line in the same format.
            return string.Join("|", i.Type, i.Subject, i.Location, i.Owner, i.WaitType, i.StartDate, i.DueDate, i.ReminderDate, i.ReminderTime,
                i.Priority, i.Private, i.Description, i.ShowInOutlook, i.Silent, i.BillingOptions, i.BillingOptions.TimesheetUnits, i.BillingOptions.FeeEarner,
                i.FileStatus, i.Question.Caption, i.Question.Message, i.Question.True, i.Question.False,
                string.Join(";", (i.Inputs ?? new InputCollection()).Select(n => string.Join(",", n.TableName, n.FieldName, n.FieldType, n.Label, n.Description, n.Required, n.DefaultString, n.DefaultDate))),
                string.Join(";", (i.Comparisons ?? new List<Comparison>()).Select(c => string.Join(",", c.Operation, c.FieldType, c.LeftField1Neg, c.LeftTable1, c.LeftField1,
                    c.LeftField2Neg, c.LeftTable2, c.LeftField2, c.LeftConstant, c.RightField1Neg, c.RightTable1, c.RightField1, c.RightField2Neg, c.RightTable2, c.RightField2, c.RightConstant))));
        }

        static string[] Describe(Canvas canvas)
        {
            // Links are named by their parent's and child's subjects, so subjects must be unique
            // within a canvas. Sorting makes two canvases compare equal whatever order their items
            // and links were loaded in.
            return canvas.Items.Select(Describe)
                .Concat(canvas.Links.Select(l => string.Join("|", l.Parent.Subject, l.Child.Subject, l.Type, l.Loop, l.GetControlString())))
                .OrderBy(s => s).ToArray();
        }

        [Fact]
        public void Add_template_in_the_lookup_lists_a_new_template_without_profile()
        {
            string name = "T7 add " + Tag();
            bool listed = false;
            OpenTemplateLookup(lookup =>
            {
                UiDriver.Answer(f =>
                {
                    CreateTemplateForm create = (CreateTemplateForm)f;
                    create.txtName.Text = name;
                    create.DialogResult = DialogResult.OK;
                });
                // btnCustom1 opens the create form, which the registered answer fills and
                // confirms. The grid is read before the lookup closes, to see the new row.
                Button(lookup, "btnCustom1").PerformClick();
                listed = lookup.Grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["NAME"].Value == name);
                lookup.DialogResult = DialogResult.Cancel;
            });

            Assert.True(listed);
            // A template created from the lookup is expected to have a NULL PROF_TYPE.
            Assert.Null(db.Sql("SELECT PROF_TYPE FROM WorkflowTemplates WHERE NAME = @p0", name));
        }

        [Fact]
        public void Delete_in_the_lookup_asks_for_one_and_for_several_then_they_are_gone()
        {
            string tag = Tag();
            int one = NewTemplate("T7 del1 " + tag), two = NewTemplate("T7 del2 " + tag), three = NewTemplate("T7 del3 " + tag);
            List<string> asked = new List<string>();
            bool oneGone = false, allGone = false;
            OpenTemplateLookup(lookup =>
            {
                Select(lookup, one);
                // Each confirmation is answered Yes and its caption recorded; the captions differ
                // between one selected template and several.
                UiDriver.Answer(box => { asked.Add(box.Text); box.DialogResult = DialogResult.Yes; });
                Button(lookup, "btnCustom2").PerformClick();
                oneGone = !Listed(lookup, one) && Listed(lookup, two);

                Select(lookup, two, three);
                UiDriver.Answer(box => { asked.Add(box.Text); box.DialogResult = DialogResult.Yes; });
                Button(lookup, "btnCustom2").PerformClick();
                allGone = !Listed(lookup, two) && !Listed(lookup, three);
                lookup.DialogResult = DialogResult.Cancel;
            });

            Assert.Equal(new[] { "Delete Template?", "Delete Templates?" }, asked);
            Assert.True(oneGone);
            Assert.True(allGone);
        }

        [Fact]
        public void Create_template_from_selected_items_copies_them_and_the_links_between_them()
        {
            string tag = Tag();
            Canvas source = TemplateCanvas(NewTemplate("T7 src " + tag));
            Item a = AddItem(source, ItemType.Basic, "First", 100, 100);
            Item b = AddItem(source, ItemType.Question, "Second", 100, 250);
            Item c = AddItem(source, ItemType.Basic, "Third", 100, 400);
            AddLink(source, LinkType.Standard, a, b);
            AddLink(source, LinkType.True, b, c);

            // Only a and b are selected, so the True link from b to the unselected c is expected
            // to be dropped and only the a-to-b link copied.
            source.SelectedItems = new ItemCollection { a, b };
            // CItem, the item the context menu was opened on, is private and is set by reflection
            // to stand in for a right-click on a.
            typeof(Canvas).GetField("CItem", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(source, a);
            string name = "T7 made " + tag;
            UiDriver.Answer(f =>
            {
                ((CreateTemplateForm)f).txtName.Text = name;
                f.DialogResult = DialogResult.OK;
            });
            // Calls the private menu handler directly, as if "Create Template" had been clicked on
            // the item menu.
            UiDriver.Call(source, "cmItem_ItemClicked", UiDriver.Get<ContextMenuStrip>(source, "cmItem"),
                new ToolStripItemClickedEventArgs(UiDriver.Get<ToolStripItem>(source, "mnuCreateTemplate")));

            Canvas made = TemplateCanvas(Convert.ToInt32(db.Sql("SELECT IDSEQ FROM WorkflowTemplates WHERE NAME = @p0", name)));
            Assert.Equal(new[] { "First", "Second" }, made.Items.Select(i => i.Subject).OrderBy(s => s));
            Assert.Equal(ItemType.Question, made.Items.Single(i => i.Subject == "Second").Type);
            Link link = Assert.Single(made.Links);
            Assert.Equal("First", link.Parent.Subject);
            Assert.Equal("Second", link.Child.Subject);
        }

        [Fact]
        public void Import_template_on_a_file_places_the_copies_at_the_menu_and_puts_entry_items_on_the_file()
        {
            string tag = Tag();
            string file = "T7" + tag;
            // The file row must exist before the template can be imported onto it.
            db.Sql("INSERT INTO Files (FILE_CODE, FILE_NAME, FILE_STATUS, FILE_OWNER) VALUES (@p0, 'Template import', 1, 'ADMIN')", file);
            int id = NewTemplate("T7 imp " + tag);
            Canvas template = TemplateCanvas(id);
            // Start is an entry item. After the import it is expected to get DradevoData and a
            // Tasks row for the file.
            Item start = AddItem(template, ItemType.Basic, "Start", 0, 0, i => i.WaitType = WaitType.Entry);
            AddLink(template, LinkType.Standard, start, AddItem(template, ItemType.Basic, "Next", 0, 100));

            Canvas canvas = new Canvas();
            canvas.wfType = Canvas.WorkflowType.File;
            canvas.wfID = file;
            // pMenuLocation, where the canvas menu was opened, is private and is set to (400,
            // 300). The copies are expected to be shifted by (400, 250), which puts the middle of
            // the items' span (x 0, y from 0 to 100) on that point: Start goes from (0,0) to
            // (400,250), and Next from (0,100) to (400,350).
            typeof(Canvas).GetField("pMenuLocation", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(canvas, new Point(400, 300));
            UiDriver.Answer(f =>
            {
                Select((LookupForm)f, id);
                f.DialogResult = DialogResult.OK;
            });
            UiDriver.Call(canvas, "cmCanvas_ItemClicked", UiDriver.Get<ContextMenuStrip>(canvas, "cmCanvas"),
                new ToolStripItemClickedEventArgs(UiDriver.Get<ToolStripItem>(canvas, "mnuImportTemplate")));

            Item copy = canvas.Items.Single(i => i.Subject == "Start");
            Assert.Equal(new Point(400, 250), copy.Location);
            Assert.Equal(new Point(400, 350), canvas.Items.Single(i => i.Subject == "Next").Location);
            Link link = Assert.Single(canvas.Links);
            // The imported link must join the copied items, not the template's originals.
            Assert.Same(copy, link.Parent);
            Assert.True(copy.DradevoData.HasValue);
            Assert.Equal(2, Convert.ToInt32(db.Sql("SELECT COUNT(*) FROM WorkflowFileItems WHERE FILE_CODE = @p0", file)));
            // Checks the subject of the first Tasks row for the file.
            Assert.Equal("Start", db.Sql("SELECT Subject FROM Tasks WHERE FILE_CODE = @p0", file));
        }

        [Fact]
        public void Export_then_import_gives_the_same_items_and_links_and_left_out_mappings_fall_back()
        {
            string tag = Tag();
            int id = NewTemplate("T7 rt " + tag);
            Canvas canvas = TemplateCanvas(id);
            // This template covers every field that Describe reads: each kind of date, reminder,
            // billing, input, question, comparison, each link type, and a loop link from compare
            // back to open.
            Item open = AddItem(canvas, ItemType.Basic, "Open", 100, 100, i =>
            {
                i.WaitType = WaitType.Entry;
                i.Owner = new TaskOwner("SOLICITOR");
                i.StartDate = new ItemDate(DateType.Added, 2);
                i.DueDate = new ItemDate(DateType.Parent_Start, 1, OffsetType.Weeks);
                i.ReminderDate = new ItemDate(DateType.Field, -1, OffsetType.Days, "Files", "DATE_OPENED");
                i.ReminderTime = "09:00";
                i.ShowInOutlook = true;
                i.Priority = "High";
                i.Private = true;
                i.Description = "line 1\r\nline 2";
                i.BillingOptions = new BillingOptions(new TimeItem("ATT"), BillingType.Clock, 1, FeeEarnerType.TaskOwner);
                i.FileStatus = "Opened";
            });
            Item input = AddItem(canvas, ItemType.Input, "Ask matter", 100, 250, i => i.Inputs = new InputCollection
            {
                new Input(0, i) { TableName = "Files", FieldName = "MATTER", FieldType = "varchar", Label = "Matter", Description = "What", Required = true, DefaultString = "Sale" },
                new Input(0, i) { TableName = "FileCalc", FieldName = "CALC_01_DATE1", FieldType = "datetime", Label = "Due", DefaultDate = new InputDate(DateType.Added, 3, OffsetType.Days) }
            });
            Item question = AddItem(canvas, ItemType.Question, "Proceed?", 100, 400, i => i.Question = new ItemQuestion { Caption = "Go", Message = "Proceed?", True = "Yes", False = "No" });
            Item compare = AddItem(canvas, ItemType.Comparison, "Deposit", 0, 550, i => i.Comparisons = new List<Comparison>
            {
                new Comparison(0, i) { Operation = Comparison.OperationType.GreaterThanEqual, FieldType = "money", LeftTable1 = "FileCalc", LeftField1 = "CALC_01_AMOUNT", LeftField1Neg = true, RightConstant = "100" }
            });
            Item letter = AddItem(canvas, ItemType.Document, "Letter", 250, 550, i =>
            {
                i.WaitType = WaitType.All;
                i.Silent = true;
                i.BillingOptions = new BillingOptions(new TimeItem("LETTER"), BillingType.TimeSheet, 3, FeeEarnerType.FileManager);
            });
            AddLink(canvas, LinkType.Standard, open, input);
            AddLink(canvas, LinkType.Standard, input, question);
            AddLink(canvas, LinkType.True, question, compare);
            AddLink(canvas, LinkType.False, question, letter);
            AddLink(canvas, LinkType.Standard, compare, open, true);

            string file = Path.Combine(Path.GetTempPath(), "t7-" + tag + ".xml");
            ExportForm export = new ExportForm(id) { FileName = file };
            // ExportTemplate and LoadFile return null on success and a message otherwise.
            Assert.Null(export.ExportTemplate());

            ImportForm import = new ImportForm { FileName = file };
            Assert.Null(import.LoadFile());
            import.ImportTemplate();
            // After the round trip, every item and link must describe the same, and the template's
            // name must carry over.
            Assert.Equal(Describe(TemplateCanvas(id)), Describe(TemplateCanvas(import.ImportedTemplateID)));
            Assert.Equal("T7 rt " + tag, new Template(import.ImportedTemplateID).Name);

            // Left out, a role gives the file owner and a status none; a billing code can become another.
            import = new ImportForm { FileName = file };
            import.LoadFile();
            // Each map row is located by its colOriginal value with Single, so each value must
            // appear in exactly one row. colInclude and colNew are then set on that row.
            DataGridView map = UiDriver.Get<DataGridView>(import, "dgvMap");
            foreach (var mapping in new[] { ("SOLICITOR", false, null), ("ATT", true, "LETTER"), ("Opened", false, (string)null) })
            {
                DataGridViewRow row = map.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["colOriginal"].Value == mapping.Item1);
                row.Cells["colInclude"].Value = mapping.Item2;
                row.Cells["colNew"].Value = mapping.Item3;
            }
            import.ImportTemplate();
            // The Open item carries the owner, billing code and status that were remapped.
            Item mapped = TemplateCanvas(import.ImportedTemplateID).Items.Single(i => i.Subject == "Open");
            Assert.Equal(TaskOwner.OwnerType.FileOwner, mapped.Owner.Type);
            Assert.Equal("LETTER", mapped.BillingOptions.TimeItem.BillingCode);
            Assert.Equal("", mapped.FileStatus);
            File.Delete(file);
        }

        [Fact]
        public void Import_refuses_a_file_that_is_not_an_export_and_one_that_needs_a_newer_version()
        {
            string file = Path.Combine(Path.GetTempPath(), "t7-" + Tag() + ".xml");
            File.WriteAllText(file, "not a template");
            // A file that is not an export makes LoadFile return a message instead of throwing.
            Assert.Contains("is not a template export file", new ImportForm { FileName = file }.LoadFile());

            // A minimal export whose MinVersion is higher than any real version must be refused
            // with this exact message.
            File.WriteAllText(file, "<Export><ExportInfo><Name>New</Name><MinVersion>99.0.0.0</MinVersion></ExportInfo><Items /><Links /></Export>");
            Assert.Equal("Workflow Manager version 99.0.0.0 or greater is required to import this template.", new ImportForm { FileName = file }.LoadFile());
            File.Delete(file);
        }
    }
}
