/*
 * A WinForms control that lists Encompass users in a three-column list view (user ID, name,
 * personas) and narrows the list as text is typed into a filter box. INIT must be called first: it
 * loads the session's users, drops the hidden IDs, builds one record per user and sorts the
 * records by user ID. FilterAndShow then rebuilds lstFiltered and the list view from those
 * records. Each list item's Tag holds its index into lstFiltered, and GetSelectedUserID uses that
 * index to map a selection back to a user. Double-clicking the list raises OnDoubleClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BelroRen.UserPersonaACL
{
    /// <summary>
    /// Allows you to select an Encompass user
    /// </summary>
    [System.ComponentModel.DefaultEvent("OnDoubleClick")]
    public class CtrlSelectUser : UserControl
    {
        // values
        EllieMae.Encompass.Client.Session SESSION = null;
        /// <summary>
        /// Kept exactly as passed in; INIT builds its own upper-cased set from it for the actual
        /// lookups.
        /// </summary>
        List<string> lstHideUserIDs = null;
        /// <summary>
        /// Every user not hidden at INIT time, sorted by user ID; rebuilt only by INIT.
        /// </summary>
        List<RecOneUser> lstAllUsers = null;
        /// <summary>
        /// Rows currently shown, in list view order; item Tags index into this list, so it must be
        /// replaced together with the list view items.
        /// </summary>
        List<RecOneUser> lstFiltered = null;

        // events
        public event EventHandler OnDoubleClick = null;

        // components
        private TextBox txtFilter;
        private Label label2;
        private Label label1;
        private ListView lvUsers;
        private ColumnHeader colUserID;
        private ColumnHeader colName;
        private ColumnHeader colPersonas;
        private ImageList imageList1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// ctor
        /// </summary>
        public CtrlSelectUser()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Supply session objects and a list of user IDs to hide (for example if the only allow specific users that have
        /// a persona to select)
        /// </summary>
        /// <param name="session">Encompass session</param>
        /// <param name="lstHideUserIDs">list of strings, hidden users</param>
        public void INIT(EllieMae.Encompass.Client.Session session, List<string> lstHideUserIDs)
        {
            INIT(session, lstHideUserIDs, null);
        }

        /// <summary>
        /// Supply session objects and a list of user IDs to hide (for example if the only allow specific users that have
        /// a persona to select)
        /// </summary>
        /// <param name="session">Encompass session</param>
        /// <param name="lstHideUserIDs">list of strings, hidden users</param>
        /// <param name="sSelectUserID">user ID to select</param>
        public void INIT(EllieMae.Encompass.Client.Session session, List<string> lstHideUserIDs, string sSelectUserID)
        {
            SESSION = session;
            this.lstHideUserIDs = lstHideUserIDs;

            // Both sides are upper-cased, so "jdoe" in the hide list also hides user "JDoe".
            HashSet<string> hsHideUserIDs = new HashSet<string>();
            if (lstHideUserIDs != null && lstHideUserIDs.Count > 0)
            {
                foreach (string s in lstHideUserIDs)
                {
                    string sUpper = s.ToUpper();
                    if (hsHideUserIDs.Contains(sUpper) == false)
                    {
                        hsHideUserIDs.Add(sUpper);
                    }
                }
            }


            // EP-874
            // load all users into our array; sort by userid
            lstAllUsers = new List<RecOneUser>();
            // The lines below read properties of every User object, and AclUtils warns that such
            // reads call a remote service and can throw.
            EllieMae.Encompass.Collections.UserList lstUsers = SESSION.Users.GetAllUsers();
            foreach (EllieMae.Encompass.BusinessObjects.Users.User oneUser in lstUsers)
            {
                // skip hidden user IDs
                if (hsHideUserIDs.Contains(oneUser.ID.ToUpper()))
                {
                    continue;
                }

                RecOneUser one = new RecOneUser();

                one.UserID = oneUser.ID;
                // If either name part is empty, the result keeps a leading or trailing space.
                one.Name = oneUser.FirstName + " " + oneUser.LastName;
                // AclUtils sorts the persona names and joins them with a space. For example,
                // "Underwriter" and "Admin" give "Admin Underwriter", which the filter then
                // searches as one string.
                one.Personas = AclUtils.GetUserPersonas(oneUser, " ");

                lstAllUsers.Add(one);
            }
            // Uses string.CompareTo, which compares by the current culture rather than ordinally.
            lstAllUsers.Sort(RecOneUser.SortByUserID);

            // Applies any text already in the filter box to the new user list.
            FilterAndShow();

            // highlight
            if (sSelectUserID != null)
            {
                // Only visible rows are searched, so nothing is selected if that user is hidden or
                // filtered out. Item Name holds the user ID, which this match relies on.
                foreach (ListViewItem oneItem in lvUsers.Items)
                {
                    if (oneItem.Name.Equals(sSelectUserID, StringComparison.OrdinalIgnoreCase))
                    {
                        oneItem.EnsureVisible();
                        oneItem.Selected = true;
                        break;
                    }

                }
            }
        }



        /// <summary>
        /// Gets selected user ID, or NULL
        /// </summary>
        /// <returns>userid</returns>
        public string GetSelectedUserID()
        {
            if (lvUsers.SelectedItems.Count < 1)
            {
                return null;
            }
            else
            {
                try
                {
                    // Tag is the row's index, stored as a string by FilterAndShow; it is parsed
                    // back to look up the record.
                    int iIndex = int.Parse(lvUsers.SelectedItems[0].Tag.ToString());
                    RecOneUser one = lstFiltered[iIndex];

                    return one.UserID;
                }
                catch (Exception ex)
                {
                    // A Tag that won't parse or an out-of-range index is reported in a message
                    // box, and the method then returns null.
                    Utils.MsgBox_ErrorOK("Error: " + ex.Message);
                }
            }

            return null;
        }




        private void CtrlSelectUser_Load(object sender, EventArgs e)
        {
            ResizeListViewColumns();
        }

        private void CtrlSelectUser_Resize(object sender, EventArgs e)
        {
            ResizeListViewColumns();
        }

        /// <summary>
        /// For a client width of 565, this gives 113 to user ID, then 452 / 2 = 226 to name and the
        /// remaining 226 to personas.
        /// </summary>
        private void ResizeListViewColumns()
        {
            int iWidth = lvUsers.ClientSize.Width;

            colUserID.Width = iWidth / 5;
            iWidth -= colUserID.Width;

            colName.Width = iWidth / 2;
            colPersonas.Width = iWidth - colName.Width;
        }

        #region FILTER logic
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            FilterAndShow();
        }

        private void FilterAndShow()
        {
            // Before INIT there is no user list, so typing in the filter box does nothing.
            if (SESSION != null)
            {
                Utils.HighlightNonemptyTextBox(txtFilter);
                string sFilter = txtFilter.Text.Trim();

                lstFiltered = new List<RecOneUser>();
                foreach (RecOneUser one in lstAllUsers)
                {
                    // decide if this user passes the text filter
                    bool bUserPassesFilter = true;
                    // A filter that is blank after trimming lets every user through.
                    if (sFilter.Length > 0)
                    {
                        // Case-insensitive substring match on any of the three columns. For
                        // example, "adm" matches a user whose personas are "Administrator
                        // Underwriter".
                        if (one.UserID.IndexOf(sFilter, StringComparison.OrdinalIgnoreCase) >= 0 ||
                            one.Name.IndexOf(sFilter, StringComparison.OrdinalIgnoreCase) >= 0 ||
                            one.Personas.IndexOf(sFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            bUserPassesFilter = true;
                        }
                        else
                        {
                            bUserPassesFilter = false;
                        }
                    }

                    if (bUserPassesFilter)
                    {
                        lstFiltered.Add(one);
                    }
                }

                using (ListViewUpdate lvu = new ListViewUpdate(lvUsers))
                {
                    // The rows are rebuilt from scratch each time so that their Tags stay equal to
                    // their positions in the new lstFiltered.
                    lvUsers.Items.Clear();
                    for (int i = 0; i < lstFiltered.Count; i++)
                    {
                        RecOneUser one = lstFiltered[i];

                        // now create the listview item
                        ListViewItem item = new ListViewItem(new string[] { one.UserID, one.Name, one.Personas });
                        item.Name = one.UserID;     // name is important to make the sensitive selection work (EP-1096)
                        item.Tag = i.ToString();    // tag is index into lstFiltered
                        // Row colour depends on the row's index in the filtered list, so colours
                        // shift when the filter changes.
                        Utils.ListViewAltColor(item, i);
                        lvUsers.Items.Add(item);
                    }
                }

                // some WEIRD glitch in listview control, must call again not to have empty columns
                ResizeListViewColumns();
            }
        }
        #endregion

        #region EVENTS
        private void lvUsers_DoubleClick(object sender, EventArgs e)
        {
            if (OnDoubleClick != null)
            {
                // The sender is this control and the EventArgs are null, so handlers must not use
                // e.
                OnDoubleClick(this, null);
            }
        }
        #endregion


        #region CODE FOR USER CONTROLS - CAN BE COPIED
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region INTERNAL VALUES
        /// <summary>
        /// Our internal structure to keep one user record
        /// </summary>
        class RecOneUser
        {
            /// <summary>
            /// All three fields start as empty strings, so the filter's IndexOf calls never run on
            /// null defaults; INIT overwrites all three fields.
            /// </summary>
            public string UserID = "";
            public string Name = "";
            public string Personas = "";

            /// <summary>
            ///  Sorts an array by userid
            /// </summary>
            /// <param name="x">rec one user</param>
            /// <param name="y">rec one user</param>
            /// <returns>sort order</returns>
            public static int SortByUserID(RecOneUser x, RecOneUser y)
            {
                // A null on either side counts as equal to the other record.
                if (x == null || y == null) return 0;
                return x.UserID.CompareTo(y.UserID);
            }
        }
        #endregion


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lvUsers = new System.Windows.Forms.ListView();
            this.colUserID = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colPersonas = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(428, 0);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(137, 22);
            this.txtFilter.TabIndex = 3;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(385, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "Filter:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-2, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Encompass User:";
            // 
            // lvUsers
            // 
            this.lvUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUserID,
            this.colName,
            this.colPersonas});
            this.lvUsers.FullRowSelect = true;
            this.lvUsers.GridLines = true;
            this.lvUsers.HideSelection = false;
            this.lvUsers.LargeImageList = this.imageList1;
            this.lvUsers.Location = new System.Drawing.Point(0, 25);
            this.lvUsers.MultiSelect = false;
            this.lvUsers.Name = "lvUsers";
            this.lvUsers.Size = new System.Drawing.Size(565, 298);
            this.lvUsers.SmallImageList = this.imageList1;
            this.lvUsers.TabIndex = 1;
            this.lvUsers.UseCompatibleStateImageBehavior = false;
            this.lvUsers.View = System.Windows.Forms.View.Details;
            this.lvUsers.DoubleClick += new System.EventHandler(this.lvUsers_DoubleClick);
            // 
            // colUserID
            // 
            this.colUserID.Text = "userid";
            this.colUserID.Width = 80;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 160;
            // 
            // colPersonas
            // 
            this.colPersonas.Text = "Personas";
            this.colPersonas.Width = 200;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 18);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // CtrlSelectUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvUsers);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CtrlSelectUser";
            this.Size = new System.Drawing.Size(565, 323);
            this.Load += new System.EventHandler(this.CtrlSelectUser_Load);
            this.Resize += new System.EventHandler(this.CtrlSelectUser_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
