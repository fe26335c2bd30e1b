/*
 * Tests the options dialog and the lookup form against the WorkflowPreferences table and the
 * static Canvas settings. Start makes a user current and loads that user's rows into Canvas's
 * statics. The tests then save, cancel, restore or import through the dialog's handlers and
 * compare both the statics and the raw rows that Rows reads. Because those statics are shared by
 * all code, Dispose reloads the connected user's settings after each test.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WorkflowManager;
using WorkflowManager.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shares the "sql" fixture and serial running with the item tests, which read the same static
    /// Canvas settings.
    /// </summary>
    [Collection("sql")]
    public class PreferencesTests : IDisposable
    {
        readonly SqlServerFixture db;

        public PreferencesTests(SqlServerFixture db)
        {
            this.db = db;
            Wm.Connect(db);
        }

        // The Canvas settings are shared by every canvas: put the signed-in user's back after each test.
        public void Dispose()
        {
            // Reconnecting before the reload makes the reload use the signed-in user again rather
            // than the last user a test started.
            Wm.Connect(db);
            SQLClient.LoadUserPreferences();
        }

        /// <summary>The user's rows as "CATEGORY.PROPERTY=bool|str|int", sorted.</summary>
        string[] Rows(string user)
        {
            // The query has no ORDER BY, so the rows are sorted before being returned, which lets
            // two users' lists be compared with equality. A NULL column reads as DBNull, which
            // becomes an empty string in the concatenation, so a row holding only a bool reads
            // like "CAT.PROP=True||".
            List<string> rows = new List<string>();
            using (SqlConnection connection = new SqlConnection(db.ConnectionString))
            using (SqlCommand command = new SqlCommand("SELECT CATEGORY, PROPERTY, BOOL_VALUE, STR_VALUE, INT_VALUE FROM WorkflowPreferences WHERE USER_CODE = @User", connection))
            {
                command.Parameters.AddWithValue("@User", user);
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(reader[0] + "." + reader[1] + "=" + reader[2] + "|" + reader[3] + "|" + reader[4]);
            }
            return rows.OrderBy(r => r).ToArray();
        }

        /// <summary>Signs in as a user, as at start-up (their rows are seeded from '_DEFAULT').</summary>
        static void Start(string user)
        {
            // Setting the user code must come before the load, because the load uses the current
            // code.
            SQLClient.UserCode = user;
            SQLClient.LoadUserPreferences();
        }

        /// <summary>
        /// OK applies the new settings to Canvas at once. After the statics are put back to
        /// built-in values, signing in again must reload the saved ones.
        /// </summary>
        [Fact]
        public void Saved_preferences_are_in_use_at_once_and_after_a_restart()
        {
            Start("PREFSAVE");
            OptionsForm form = new OptionsForm();
            // Bold together with Strikeout checks that a combined font style round-trips through
            // the stored row.
            Font font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold | FontStyle.Strikeout);
            UiDriver.Get<Panel>(form, "clrStandard").BackColor = Color.Pink;
            UiDriver.Get<Label>(form, "lblFont").Font = font;
            UiDriver.Get<Label>(form, "lblFont").ForeColor = Color.Navy;
            UiDriver.Get<RadioButton>(form, "rdoPropSelected").Checked = true;
            UiDriver.Get<RadioButton>(form, "rdoKeyScrollFast").Checked = true;
            // Calls the private Save handler through reflection, as a click on the Save button
            // would.
            UiDriver.Call(form, "btnSave_Click", form, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(Color.Pink.ToArgb(), Canvas.ITEM_FILL_STANDARD.Color.ToArgb());

            // A restart begins on the built-in settings and loads the user's rows.
            Canvas.ITEM_FILL_STANDARD.Color = Color.White;
            Canvas.ITEM_FONT = new Font("Tahoma", 10);
            Canvas.ITEM_FONT_BRUSH.Color = Color.Black;
            Canvas.SHOW_PROPERTIES_TYPE = 1;
            Canvas.MOVE_AMOUNT = 50;
            Start("PREFSAVE");

            Assert.Equal(Color.Pink.ToArgb(), Canvas.ITEM_FILL_STANDARD.Color.ToArgb());
            Assert.Equal(new object[] { font.Name, 12f, FontStyle.Bold | FontStyle.Strikeout },
                         new object[] { Canvas.ITEM_FONT.Name, Canvas.ITEM_FONT.Size, Canvas.ITEM_FONT.Style });
            Assert.Equal(Color.Navy.ToArgb(), Canvas.ITEM_FONT_BRUSH.Color.ToArgb());
            // The "selected" radio button is stored as 2, and fast key scrolling as a move of 120.
            Assert.Equal(2, Canvas.SHOW_PROPERTIES_TYPE);
            Assert.Equal(120, Canvas.MOVE_AMOUNT);
        }

        [Fact]
        public void Cancel_leaves_the_settings_as_they_were()
        {
            // The '_DEFAULT' rows give "For Highlighted Item" and Normal.
            Start("PREFCANC");
            // These are the values before the dialog opens. new[] { mode, step } becomes an int
            // array, so the byte compares as an int.
            byte mode = Canvas.SHOW_PROPERTIES_TYPE;
            int step = Canvas.MOVE_AMOUNT;
            using (OptionsForm form = new OptionsForm())
            {
                // Clicks two radio buttons and then Cancel while the dialog is modal. Neither
                // choice may reach Canvas.
                UiDriver.Answer(f =>
                {
                    UiDriver.Get<RadioButton>(f, "rdoPropNever").PerformClick();
                    UiDriver.Get<RadioButton>(f, "rdoKeyScrollFast").PerformClick();
                    UiDriver.Get<Button>(f, "btnCancel").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, form.ShowDialog());
            }
            Assert.Equal(new[] { mode, step }, new[] { Canvas.SHOW_PROPERTIES_TYPE, Canvas.MOVE_AMOUNT });
        }

        [Fact]
        public void Restore_defaults_gives_the_user_the_DEFAULT_rows_again()
        {
            // The settings are changed and saved first, so that a restore has something to undo.
            Start("PREFREST");
            Canvas.MOVE_AMOUNT = 20;
            Canvas.ITEM_FILL_COMPLETED.Color = Color.Purple;
            SQLClient.SaveUserPreferences();
            OptionsForm form = new OptionsForm();

            // Confirms the question the Restore handler asks.
            UiDriver.Answer(DialogResult.Yes);
            UiDriver.Call(form, "btnRestore_Click", form, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(Rows("_DEFAULT"), Rows("PREFREST"));
            // 50 and LightGreen are the '_DEFAULT' values that the restored rows load back into
            // Canvas.
            Assert.Equal(50, Canvas.MOVE_AMOUNT);
            Assert.Equal(Color.LightGreen.ToArgb(), Canvas.ITEM_FILL_COMPLETED.Color.ToArgb());
        }

        [Fact]
        public void Import_from_user_makes_the_chosen_users_preferences_the_users()
        {
            // Saves distinct values for the source user, then starts the importing user, who gets
            // the default rows.
            Start("JSMITH");
            Canvas.MOVE_AMOUNT = 120;
            Canvas.ITEM_FILL_COMPLETED.Color = Color.Purple;
            SQLClient.SaveUserPreferences();
            Start("PREFIMP");
            OptionsForm form = new OptionsForm();

            UiDriver.Answer(f =>
            {
                // The typed search text alone narrows the lookup to the source user before OK.
                LookupForm lookup = (LookupForm)f;
                lookup.txtSearch.Text = "JSMITH";
                lookup.DialogResult = DialogResult.OK;
            });
            UiDriver.Call(form, "btnImport_Click", form, EventArgs.Empty);

            Assert.Equal(Rows("JSMITH"), Rows("PREFIMP"));
            Assert.Equal(120, Canvas.MOVE_AMOUNT);
            Assert.Equal(Color.Purple.ToArgb(), Canvas.ITEM_FILL_COMPLETED.Color.ToArgb());
        }

        /// <summary>
        /// Drives LookupForm.Lookup three times: a typed search narrows the grid and the keys
        /// choose a row, OK returns every selected row, and Cancel returns an empty list after the
        /// extra buttons have run.
        /// </summary>
        [Fact]
        public void Lookup_narrows_by_search_picks_by_keys_returns_every_chosen_row_or_none_and_runs_its_buttons()
        {
            string query = "SELECT 'Apple' NAME, 1 N UNION SELECT 'Apricot', 2 UNION SELECT 'Banana', 3 UNION SELECT '[draft]', 4";
            string[] columns = { "NAME", "N" }, captions = { "Name", "No" };
            int narrowed = 0, bracket = 0;
            UiDriver.Answer(f =>
            {
                LookupForm lookup = (LookupForm)f;
                // Setting "[d" either throws or narrows the grid. Either way, the bracket value
                // stays wrong unless the filter matches the bracket literally and finds only
                // "[draft]".
                try
                {
                    lookup.txtSearch.Text = "[d";
                    bracket = lookup.Grid.Rows.Count;
                }
                catch (Exception)
                {
                    bracket = -1;
                }
                // "ap" leaves Apple and Apricot, so matching ignores case and drops Banana.
                lookup.txtSearch.Text = "ap";
                narrowed = lookup.Grid.Rows.Count;
                // Down moves the choice from the first narrowed row to the second, Apricot, and
                // Return accepts it.
                UiDriver.Call(lookup.txtSearch, "OnKeyDown", new KeyEventArgs(Keys.Down));
                UiDriver.Call(lookup.txtSearch, "OnKeyDown", new KeyEventArgs(Keys.Return));
            });
            List<object[]> picked = LookupForm.Lookup(columns, query, captions, null, false);
            Assert.Equal(1, bracket);
            Assert.Equal(2, narrowed);
            Assert.Equal("Apricot", picked.Single()[0]);

            UiDriver.Answer(f =>
            {
                LookupForm lookup = (LookupForm)f;
                lookup.Grid.Rows[0].Selected = true;
                lookup.Grid.Rows[2].Selected = true;
                lookup.DialogResult = DialogResult.OK;
            });
            // Two selected rows come back as two results, sorted here so their order in the grid
            // does not matter.
            Assert.Equal(new[] { "Apple", "Banana" }, LookupForm.Lookup(columns, query, captions).Select(r => (string)r[0]).OrderBy(s => s));

            List<string> clicked = new List<string>();
            UiDriver.Answer(f =>
            {
                // The buttons named with the extra arguments below are found directly in the
                // form's Controls and clicked before cancelling.
                foreach (Button button in f.Controls.OfType<Button>().Where(b => b.Text == "Add" || b.Text == "Delete"))
                    button.PerformClick();
                f.DialogResult = DialogResult.Cancel;
            });
            List<object[]> none = LookupForm.Lookup(columns, query, captions, null, true,
                "Add", (s, e) => clicked.Add(((Button)s).Parent.GetType().Name + " Add"),
                "Delete", (s, e) => clicked.Add("Delete"));
            Assert.Empty(none);
            // The Add handler's sender has LookupForm as its parent, so the extra buttons sit
            // directly on the form. An ordinal sort puts "Delete" first.
            Assert.Equal(new[] { "Delete", "LookupForm Add" }, clicked.OrderBy(s => s, StringComparer.Ordinal));
        }
    }
}
