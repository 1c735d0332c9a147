/*
 * Shows all session personas as a checkbox list and keeps a caller-supplied list of selected
 * persona names in step with the checks. SetData must run first. It loads and sorts the personas,
 * checks those already named in the list, and stores each row's position in the row's Name. After
 * that, each check change clears and refills that same list object in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using EllieMae.Encompass.BusinessObjects.Users;

namespace BelroRen.PersonaList1
{
    /// <summary>
    /// Control for selecting different Encompass Personas
    /// </summary>
	public class CtrlPersonaList : UserControl
	{
		private ImageList imgListView;
		private ListView lvPersonas;
		private ColumnHeader colPersona;
		private Label lblHeader;

		public string Header { get; set; }

		private EllieMae.Encompass.Client.Session SESSION = null;
		private List<string> lstSelectedPersonas = null;
		private List<Persona> lstAllPersonas = null;

		/// <summary>
		/// Starts true so check events raised before SetData, when neither list exists yet, are
		/// ignored.
		/// </summary>
		private bool bInitializingSkipEvents = true;

		private IContainer components = null;

        /// <summary>
        /// Sets the default <see cref="Header"/> and initializes the control
        /// </summary>
		public CtrlPersonaList()
		{
            Header = "SomeUser Personas:";
			InitializeComponent();
		}

        /// <summary>
        /// Sets the <see cref="Header"/> on <see cref="lblHeader"/> and resizes <see cref="lvPersonas"/>
        /// </summary>
		private void CtrlPersonaList_Load(object sender, EventArgs e)
		{
			lblHeader.Text = Header;
			// Called directly with null arguments, which the handler never reads, so the column is
			// sized once even if no resize event fires.
			lvPersonas_Resize(null, null);
		}

        /// <summary>
        /// Adjusts the size of the <see cref="ColumnHeader"/>
        /// </summary>
		private void lvPersonas_Resize(object sender, EventArgs e)
		{
			using (new ListViewUpdate(lvPersonas)) {
				// Making the only column as wide as the client area lets it fill the list.
				colPersona.Width = lvPersonas.ClientSize.Width;
			}
		}

        /// <summary>
        /// Sets up Session data
        /// </summary>
        /// <param name="session">Current <see cref="EllieMae.Encompass.Client.Session"/></param>
        /// <param name="lstSelectedPersonas"></param>
		public void SetData(EllieMae.Encompass.Client.Session session, List<string> lstSelectedPersonas)
		{
			SESSION = session;
			// Kept by reference rather than copied, so later check changes rewrite the caller's
			// own list.
			this.lstSelectedPersonas = lstSelectedPersonas;

			bInitializingSkipEvents = true;

			lstAllPersonas = new List<Persona>();
			foreach (Persona recPers in SESSION.Users.Personas) {
				lstAllPersonas.Add(recPers);
			}

			// Sorted before any rows exist, so each row's position equals its index in this list.
			lstAllPersonas.Sort(SortPersonasByDisplayIndex);

			lvPersonas.Items.Clear();

			foreach (Persona recPers in lstAllPersonas) {
				ListViewItem lvItem = new ListViewItem(recPers.Name);
				// Count before adding is the row's position. For example, the third persona gets
				// "2", which UpdateCheckedList parses back to lstAllPersonas[2].
				lvItem.Name = lvPersonas.Items.Count.ToString();
				if (PersonaSelected(recPers.Name)) {
					lvItem.Checked = true;
				}

				Utils.ListViewAltColor(lvItem, lvPersonas.Items.Count);

				lvPersonas.Items.Add(lvItem);
			}

			bInitializingSkipEvents = false;
		}

        /// <summary>
        /// Checks if the persona is in the selection list
        /// </summary>
        /// <returns> True if <paramref name="sPersona"/> is in <see cref="lstSelectedPersonas"/>, false if not</returns>
		private bool PersonaSelected(string sPersona)
		{
			foreach (string sName in lstSelectedPersonas) {
				if (sPersona.Equals(sName, StringComparison.OrdinalIgnoreCase)) {
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Sorts Personas by a numbered index
        /// </summary>
		private static int SortPersonasByDisplayIndex(Persona x, Persona y)
		{
			// A null on either side is treated as equal rather than ordered.
			if ((x == null) || (y == null))
				return 0;

			return x.DisplayOrder.CompareTo(y.DisplayOrder);
		}

        /// <summary>
        /// Calls <see cref="UpdateCheckedList"/>
        /// </summary>
		private void lvPersonas_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (bInitializingSkipEvents)
				return;

			UpdateCheckedList();
		}

        /// <summary>
        /// Rebuilds the <see cref="lstSelectedPersonas"/> list from the checked items
        /// </summary>
		private void UpdateCheckedList()
		{
			// Rebuilt from scratch on every change, so the list holds exactly the checked rows.
			// Names are written with the session's casing, not the caller's original casing.
			lstSelectedPersonas.Clear();
			foreach (ListViewItem lvItem in lvPersonas.CheckedItems) {
				int nIndex = int.Parse(lvItem.Name);
				Persona recPers = lstAllPersonas[nIndex];
				lstSelectedPersonas.Add(recPers.Name);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.imgListView = new ImageList(this.components);
			this.lvPersonas = new ListView();
			this.colPersona = new ColumnHeader();
			this.lblHeader = new Label();
			this.SuspendLayout();
			// 
			// imgListView
			// 
			this.imgListView.ColorDepth = ColorDepth.Depth8Bit;
			this.imgListView.ImageSize = new Size(1, 18);
			this.imgListView.TransparentColor = Color.Transparent;
			// 
			// lvPersonas
			// 
			this.lvPersonas.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvPersonas.CheckBoxes = true;
			this.lvPersonas.Columns.AddRange(new ColumnHeader[] { this.colPersona });
			this.lvPersonas.FullRowSelect = true;
			this.lvPersonas.GridLines = true;
			this.lvPersonas.HideSelection = false;
			this.lvPersonas.LargeImageList = this.imgListView;
			this.lvPersonas.Location = new Point(0, 18);
			this.lvPersonas.MultiSelect = false;
			this.lvPersonas.Name = "lvPersonas";
			this.lvPersonas.Size = new Size(241, 211);
			this.lvPersonas.SmallImageList = this.imgListView;
			this.lvPersonas.TabIndex = 2;
			this.lvPersonas.UseCompatibleStateImageBehavior = false;
			this.lvPersonas.View = View.Details;
			this.lvPersonas.ItemChecked += new ItemCheckedEventHandler(this.lvPersonas_ItemChecked);
			this.lvPersonas.Resize += new EventHandler(this.lvPersonas_Resize);
			// 
			// colPersona
			// 
			this.colPersona.Text = "Persona";
			this.colPersona.Width = 200;
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Location = new Point(0, 0);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new Size(128, 14);
			this.lblHeader.TabIndex = 3;
			this.lblHeader.Text = "Underwriter Personas:";
			// 
			// CtrlPersonaList
			// 
			this.AutoScaleDimensions = new SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.lvPersonas);
			this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Name = "CtrlPersonaList";
			this.Size = new Size(241, 229);
			this.Load += new EventHandler(this.CtrlPersonaList_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
