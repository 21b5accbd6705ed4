using System;
using System.Drawing;
using System.Windows.Forms;
using common_cs;

using UAManagement.Interfaces;

namespace Dralalio.UAAnnotations
{
	/*************************************************/
	/// <summary>
	/// class UAAnnoToolBar : ToolStrip
	/// Werkzeugleiste für das Erzeugen von Annotationen und Stempeln
	/// </summary>
	public class UAAnnoToolBar : ToolStrip
	{
		#region data
		private UAAnnObject  	_SelectedItem;
		internal CHelpers		_ImageHelper;

		private UAToolStripSplitButtonChecked _SplitButton;
		private AnnoConverter _AnnConverter;

		private LayerManager _Manager;
		private UAAnnoManagement _AnnoManagemt;

		private Font			_DefaultFont;

		public event EventHandler<EventArgs> ToolActivated;
		#endregion data

		#region Properties

		/// <summary>
		/// stellt die GruppenAnnotationsSchaltfläche des UAAnnoToolBar- Menus zur Verfügung
		/// </summary>
		public UAToolStripSplitButtonChecked SplitButton
		{
			get {return _SplitButton;}
		}

		/// <summary>
		/// Wird für Eingangs- und StrukturStempel benutzt
		/// </summary>
		public bool DesignMode
		{
			get
			{
				if(_AnnoManagemt != null)
					return _AnnoManagemt.Design;
				return false;
			}

			set
			{
				if (_AnnoManagemt != null)
					_AnnoManagemt.Design = value;
			}
		}

		/// <summary>
		/// stellt das Umwandlungstool für die Stempel zur Verfügung
		/// </summary>
		public AnnoConverter AnnConverter
		{
			get{return _AnnConverter;}
		}

		#endregion Properties

		#region Methods
		/*******/
		/// <summary>
		/// alle Auswahl-Schaltflächen deaktivieren
		/// </summary>
		public void UncheckAll()
		{
			ToolStripItemCollection col = Items;

			_Manager.AbortLayerCreation();  // beende die evtl. aktuell noch laufende LayerCreation

			foreach (ToolStripItem m in col)
			{
				UncheckItem(m);
			}
		}
        /*******/
        /// <summary>
        /// eine Auswahl-Schaltflächen aktivieren
        /// </summary>
        public void CheckItem(object sender)
		{
			string name = sender.GetType().Name;
			switch(name)
			{
				case "UAToolStripButton":
					(sender as UAToolStripButton).CheckState = CheckState.Checked;
					break;
				case "UAToolStripSplitButtonChecked":
					(sender as UAToolStripSplitButtonChecked).CheckState = CheckState.Checked;
					break;
			}

			if(this.ToolActivated != null)
				this.ToolActivated(this, new EventArgs());
		}
		/*******/
		/// <summary>
		/// eine Auswahl-Schaltflächen aktivieren
		/// </summary>
		public void CheckItem(ANNENUM type)
		{
			// Unchecking first aborts any layer creation still running in the manager, so only the
			// newly chosen tool stays active.
			UncheckAll();	// alle anderen werden abgewählt

			if (this.ToolActivated != null)
			{
				// Choosing plain selection raises no ToolActivated, so listeners are told only
				// about tools that create annotations.
				if (type != ANNENUM.UA_ANNO_SELECTION)	// wenn nicht nur die Selektion gewählt wird, dann Notify
					this.ToolActivated(this, new EventArgs());
			}

			// iteriere alle Buttons
			foreach (ToolStripItem but in Items)
			{
				// Every item must carry a UAAnnObject in Tag; a separator or foreign item makes
				// this dereference throw.
				UAAnnObject o = (but.Tag as UAAnnObject);
				switch (o.ObjectType)
				{
					case ANNENUM.UA_ANNO_SELECTION:
					case ANNENUM.UA_ANNO_NOTE:
					case ANNENUM.UA_ANNO_TEXT:
					case ANNENUM.UA_ANNO_HIGHLIGHT:
						// dies ist ein Icon ..............UAAnnoToolBarButton..........................
						(but as UAToolStripButton).CheckState = CheckState.Checked;
						// The first button with a plain icon type gets checked and the loop ends,
						// whatever the requested type was.
						return;

					case ANNENUM.SPLIT_STAMPS:
						// dies ist ein GruppenStempel
						(but as UAToolStripSplitButtonChecked).CheckState = CheckState.Checked;
						break;
				}
			}
		}
		/*******/
		/// <summary>
		/// eine Auswahl-Schaltflächen deaktiviieren
		/// </summary>
		public void UncheckItem(object sender)
		{
			string name = sender.GetType().Name;
			switch(name)
			{
				case "UAToolStripButton":
					(sender as UAToolStripButton).CheckState = CheckState.Unchecked;
					break;
				case "UAToolStripSplitButtonChecked":
					(sender as UAToolStripSplitButtonChecked).CheckState = CheckState.Unchecked;
					break;
			}
		}
		/*******/
		/// <summary>
		/// eine Auswahl-Schaltflächen deaktiviieren
		/// </summary>
		public void UncheckItem(ANNENUM type)
		{
			// iteriere alle Buttons
			foreach (ToolStripItem but in Items)
			{
				// Stops at the first matching icon button, so split buttons placed after it are never
				// unchecked here.
				ANNENUM tp = (but.Tag as UAAnnObject).ObjectType;
				if (tp != type)
					continue;

				switch (tp)
				{
					case ANNENUM.UA_ANNO_SELECTION:
					case ANNENUM.UA_ANNO_NOTE:
					case ANNENUM.UA_ANNO_TEXT:
					case ANNENUM.UA_ANNO_HIGHLIGHT:
						// dies ist ein Icon ..............UAAnnoToolBarButton..........................
						(but as UAToolStripButton).CheckState = CheckState.Unchecked;
						return;

					case ANNENUM.SPLIT_STAMPS:
						// dies ist ein GruppenStempel
						(but as UAToolStripSplitButtonChecked).CheckState = CheckState.Unchecked;
						break;
				}
			}
		}
		/*******/
		#endregion Methods

		#region Downstream
		/*******/
		public UAAnnoToolBar(UAAnnoManagement annoManagment)
		{
			// Initialize the component.

			AutoSize = false;

			// With no grip margin the toolbar can be moved in finer steps.
			GripMargin = new Padding(0);											// wir wollen ein feineres Grip
			// Grip und left margin ergeben zusammen das Hin- und Herschieben der Tools - wir wollen ein feineres für den move
			LayoutStyle = ToolStripLayoutStyle.Flow;							// automatischer Flow der Objekte

			Point l = new Point(0, 0);
			Location = l;
			this.Location = l;

			// wir initialisieren  dies per default
			AllowDrop = true;

			this.MouseDown += new MouseEventHandler(UAAnnoToolBarButton_MouseDown);

			_ImageHelper = new CHelpers();
			_SelectedItem = new UAAnnObject(ANNENUM.UA_STAMP_ACCEPTED);

			_AnnConverter = new AnnoConverter();

			_AnnoManagemt	= annoManagment;
			_Manager		= annoManagment.Manager;
		}
		/*******/
		#endregion Downstreams

		#region Eventhandler
		/*******/
		/// <summary>
		/// click- event from UAAnnoMenuButton (Note, Comment, Highlite)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UAAnnoToolBarButton_MouseDown(object sender, MouseEventArgs e)
		{
			// Order matters: clear all checks, check the pressed item, drop the current selection,
			// then start the new layer.
			UncheckAll();
			CheckItem(sender);
			_Manager.Unselect();
			CreateSelectedAnnotation(sender);
		}
		/*******/
		#endregion Eventhandler

		#region Protected methods
		/*******/
		private void CreateSelectedAnnotation(object sender)
		{
			// Dispatch is by exact runtime type name, so a subclass of either button type falls
			// into the split-button branch.
			if (sender.GetType().Name == "UAToolStripButton")
			{
				UAToolStripButton button = sender as UAToolStripButton;

				UAAnnObject o = (UAAnnObject)(button.Tag);
				// The button's Name is the ANNENUM member name set in CreateButton, which
				// ExecAnnoCommand parses back.
				ExecAnnoCommand(sender.GetType().Name, button.Name, o.Text);
			}
			else
			{
				// The split button creates the stamp last picked from its drop-down.
				ExecAnnoCommand(sender.GetType().Name, "", _SelectedItem);
			}
		}
		/*******/
		/// <summary>
		/// Execute Toolbar command
		/// </summary>
		public Layer ExecAnnoCommand(string toolName, string toolKey, object toolTag)
		{
			Layer newLay = null;

			switch (toolName)
			{
				case "UAToolStripButton":
					// Enum.Parse throws if toolKey is not an exact ANNENUM member name.
					switch((ANNENUM)Enum.Parse(typeof(ANNENUM), toolKey))
					{
						case ANNENUM.UA_ANNO_NOTE:
							{
								AnnotationNote an = new AnnotationNote(new UAAnnObject(ANNENUM.UA_ANNO_NOTE, "", _AnnoManagemt.StrAutorText, _DefaultFont, true));
								newLay = an.UaAnno;
								_Manager.AddNewLayer((DragHandleLayer)an.UaAnno);
							}
							break;
						case ANNENUM.UA_ANNO_PIN:
							{
								AnnotationPushPin an = new AnnotationPushPin(new UAAnnObject(ANNENUM.UA_ANNO_PIN, null, _AnnoManagemt.StrAutorText, _DefaultFont, true));
								newLay = an.UaAnno;
								_Manager.AddNewLayer((DragHandleLayer)an.UaAnno);
							}
							break;
						case ANNENUM.UA_ANNO_TEXT:
							{
								AnnotationText an = new AnnotationText(new UAAnnObject(ANNENUM.UA_ANNO_TEXT, "", _AnnoManagemt.StrAutorText, _DefaultFont, true));
								newLay = an.UaAnno;
								_Manager.AddNewLayer((DragHandleLayer)an.UaAnno);
							}
							break;
						case ANNENUM.UA_STAMP_TEXT:
							{
								AnnotationStamp an = new AnnotationStamp(UAAnnObject.CreateNewSTEMP_TEXT(_AnnoManagemt.StrAutorText, _DefaultFont));
								// Sonderstempel nachbehandeln
								if ((toolTag != null ? toolTag.ToString() : null) == "UA_STAMP_EINGEGANGEN")
								{
									// The received stamp replaces the plain text stamp; the
									// factory call may already register the layer, so it is
									// removed and added again below to avoid a duplicate.
									an.UaAnno = UAAnnoManagement.CreateNewEingangsstempel(_AnnoManagemt, new Point(0, 0));
									_AnnoManagemt.Manager.RemoveLayer(an.UaAnno);
								}
								newLay = an.UaAnno;
								_Manager.AddNewLayer((DragHandleLayer)newLay);
							}
							break;
						case ANNENUM.UA_ANNO_HIGHLIGHT:
							{
								AnnotationHighlight an = new AnnotationHighlight(new UAAnnObject(ANNENUM.UA_ANNO_HIGHLIGHT) { Author = _AnnoManagemt.StrAutorText });
								an.UaAnno.AnnoType = ANNENUM.UA_ANNO_HIGHLIGHT;
								newLay = an.UaAnno;
								_Manager.AddNewLayer((DragHandleLayer)an.UaAnno);
							}
							break;
					}
					break;
				case "UAToolStripSplitButtonChecked":
					_SelectedItem.FontAppearance = _DefaultFont;
					_SelectedItem.Author = _AnnoManagemt.StrAutorText;
					// A non-UAAnnObject or null tag yields null text and skips the resource-string
					// rewrite.
					string val = (toolTag as UAAnnObject == null) ? null : (toolTag as UAAnnObject).Text;
					// wenn der CustomStempel gewählt wurde, muss ein StampRessource-String gesetzt werden

					string strName;
					int nNumber;
					string strFormat;
					if (!string.IsNullOrEmpty(val) && ExtCustomStempProvider.ParseDbSvgRessourceString(val, out strName, out nNumber, out strFormat))
					{
						(toolTag as UAAnnObject).Text = ExtCustomStempProvider.BuildDbSvgRessourceString(strName, nNumber, null);
					}
					var an2 = new AnnotationCustomStamp(toolTag as UAAnnObject, _AnnoManagemt.StampProvider);
					newLay = an2.UaAnno;
					_Manager.AddNewLayer((DragHandleLayer)an2.UaAnno);
					break;
			}

			// plomb all created Annots
			if (newLay != null && newLay is AutorLayer && _AnnoManagemt.FixedIfPersistent)
			{
				(newLay as AutorLayer).ContextItemAutor.Enabled = false;
			}
			return newLay;
		}
		/*******/
		/// <summary>
		/// Button für die Toolbar erzeugen
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="img"></param>
		/// <param name="toolTipText"></param>
		/// <param name="type"></param>
		public void CreateButton(int width, int height, Image img, string toolTipText, ANNENUM type, string tag = "")
		{
			UAToolStripButton tbn = new UAToolStripButton();
			tbn.AutoSize = true;
			tbn.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tbn.ToolTipText = toolTipText;

			// The image is replaced by a thumbnail of the requested size before it is assigned.
			_ImageHelper.GetThumb(img, width, height, out img);

			tbn.Image = img;
			// Name equals type.ToString(); ExecAnnoCommand relies on this to recover the type.
			tbn.Name = Enum.Parse(typeof(ANNENUM), type.ToString()).ToString();
			tbn.ImageScaling = ToolStripItemImageScaling.None;
			tbn.ImageTransparentColor = Color.Transparent;
			tbn.Margin = new Padding(0);
			tbn.Size = new Size(width, height);
			tbn.TextImageRelation = TextImageRelation.Overlay;

			// wg. der UAAnnotationsgruppe brauchen wir die beiden, welche default sind
			UAAnnObject annObj = new UAAnnObject(type);
			annObj.Text = tag;
			tbn.Tag = annObj;

			tbn.MouseDown += new MouseEventHandler(UAAnnoToolBarButton_MouseDown);
			this.Items.AddRange(new ToolStripItem[] { tbn });
		}
		/*******/
		/// <summary>
		/// Split button für die drop_down entries
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="img"></param>
		/// <param name="strTooltip"></param>
		/// <returns></returns>
		public UAToolStripSplitButtonChecked CreateSplitButton(int width, int height, Image img, string strTooltip)
		{
			_SplitButton = new UAToolStripSplitButtonChecked();
			_SplitButton.AutoSize = false;
			_SplitButton.ToolTipText = strTooltip;
			_SplitButton.ImageScaling = ToolStripItemImageScaling.None;
			_SplitButton.Size = new Size(width, height);

			// The split button image is always scaled to 24 by 24, regardless of width and height.
			_ImageHelper.GetThumb(img, 24, 24, out img);
			_SplitButton.Image = img;
			_SplitButton.Name = Enum.Parse(typeof(ANNENUM), ANNENUM.SPLIT_STAMPS.ToString()).ToString();

			_SelectedItem.ObjectType = ANNENUM.UA_STAMP_ACCEPTED;
			_SelectedItem.Text = _AnnConverter.getEMFPath2Stemp(ANNENUM.UA_STAMP_ACCEPTED);
			// The button Tag is a fresh object, separate from _SelectedItem, until a drop-down
			// entry is clicked.
			_SplitButton.Tag = new UAAnnObject(_SelectedItem.ObjectType);

			_SplitButton.DropDownItemClicked += new ToolStripItemClickedEventHandler(UAToolStripSplitButtonChecked_DropDownItemClicked);
			_SplitButton.MouseDown += new MouseEventHandler(UAAnnoToolBarButton_MouseDown);

			this.Items.AddRange(new ToolStripItem[] { _SplitButton }); // hinzufügen zur toolbar

			return _SplitButton;
		}
		/*******/
		/// <summary>
		/// UAToolStripSplitButtonChecked's Items einfügen
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="name"></param>
		/// <param name="text"></param>
		/// <param name="bChecked"></param>
		/// <param name="type"></param>
		public void CreateSplitButtonEntry(ToolStripSplitButton parent, string name, string text, bool bChecked, ANNENUM type)
		{
			ToolStripMenuItem wi = new ToolStripMenuItem();
			wi.CheckOnClick = true;
			wi.Name = name;
			wi.Size = new Size(152, 32);
			wi.Text = text;
			wi.Checked = bChecked;
			wi.Tag = new UAAnnObject(type);
			// The checked entry becomes the default item, so a click on the button part fires it.
			if (bChecked)
				parent.DefaultItem = wi;

			parent.DropDownItems.AddRange(new ToolStripItem[] {  wi });  // hinzufügen zur ersten DropDown Liste
		}
		/*******/
		/// <summary>
		/// ClickEvent bestimmter UAAnnotationsMenu's Items
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UAToolStripSplitButtonChecked_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Clears all marks before CheckOnClick sets the clicked one; every drop-down item must
			// be a ToolStripMenuItem or the cast throws.
			foreach (ToolStripMenuItem wi in ((ToolStripSplitButton)sender).DropDownItems)  // reset all entries
				wi.Checked = false;

			// _SelectedItem now aliases the entry's Tag, so the Text and font changes below are
			// written into that menu entry.
			_SelectedItem = e.ClickedItem.Tag as UAAnnObject;

			Layer newLay = null;

			if (_SelectedItem.ObjectType == ANNENUM.UA_USER_CUSTOM_STEMP)
			{
				// replace null by a .Text (selected StampName)
				_SelectedItem.Text = e.ClickedItem.Name;
				_SelectedItem.FontAppearance = _DefaultFont;
				_SelectedItem.Author = _AnnoManagemt.StrAutorText;
				AnnotationCustomStamp an = new AnnotationCustomStamp(_SelectedItem, _AnnoManagemt.StampProvider);
				newLay = an.UaAnno;
				_Manager.AddNewLayer((DragHandleLayer)an.UaAnno);
			}
			else
			{
				_SelectedItem.Text = _AnnConverter.getEMFPath2Stemp(_SelectedItem.ObjectType);
				// Predefined stamps always use a fixed 10.5 pt font instead of the toolbar
				// default.
				Font font = new Font("Microsoft Sans Serif", 10.5f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				_SelectedItem.FontAppearance = font;
				_SelectedItem.Author = _AnnoManagemt.StrAutorText;
				AnnotationCustomStamp an = new AnnotationCustomStamp(_SelectedItem, _AnnoManagemt.StampProvider);
				newLay = an.UaAnno;
				_Manager.AddNewLayer((DragHandleLayer)an.UaAnno);
			}

			// plomb all created Annots
			if (newLay != null && newLay is AutorLayer && _AnnoManagemt.FixedIfPersistent)
			{
				(newLay as AutorLayer).ContextItemAutor.Enabled = false;
			}

			((ToolStripItem)sender).Tag = _SelectedItem;   // Setze den entry der Auswahl des Stempels
			Console.WriteLine("__Item clicked :" + Enum.Parse(typeof(ANNENUM), _SelectedItem.ObjectType.ToString()) + "  - " + _SelectedItem.Text);
		}

		#endregion Protected methods
	}
}
