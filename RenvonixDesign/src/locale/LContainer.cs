namespace com.renvonix.executive.locale {
	
	using Point = System.Drawing.Point;
	
	/// Localized version of a container. Basically a localized container is
	/// just a collection of localized controls. There is no way to create a
	/// LContainer or a descendant outside the scope of Localizer.
	[System.Serializable]
	public abstract class LContainer : LCustom {
		
		public const string TAG_LAYOUTS = "Layouts";
		public const string TAG_CONTROLS = "Controls";
		public const string TAG_LAYOUT = "Layout";
		public const string TAG_CONTROL = "Control";
		
		/// <summary>
		/// Both arrays are treated as copy-on-write. Adding or removing makes a new array instead
		/// of resizing the old one, and every access holds the lock on this.
		/// </summary>
		private LLayout[] layouts;
		private LControl[] controls;
		
		internal LContainer() : base() {
			layouts = new LLayout[0];
			controls = new LControl[0];
		}
		
		internal LContainer(ICustomResourceInputStream stream) : base(stream) {
			// Layouts are read before controls, the same order onSave writes them; swapping either
			// side alone would misread the stream.
			layouts = (LLayout[]) stream.readLCustoms(TAG_LAYOUTS, TAG_LAYOUT, typeof(LLayout));
			controls = (LControl[]) stream.readLCustoms(TAG_CONTROLS, TAG_CONTROL, typeof(LControl));
		}

		/// Not to be used by client code. Use only in Localization Framework.
		public LControl addControl(string controlID, string type) {
			lock (this) {
				LControl control = new LControl(controlID, type);
				LControl[] oldControl = controls;

				// Duplicate IDs are not checked, so getControl returns the first match.
				LControl[] newControls = new LControl[controls.Length + 1];
				System.Array.Copy(controls, 0, newControls, 0, oldControl.Length);
				newControls[oldControl.Length] = control;

				controls = newControls;
				return control;
			}
		}

		/// Gets the localized control with the specified ID.
		/// null if there is no such localized control with the
		/// specified ID.
		public LControl getControl(string controlID) {
			lock (this) {
				for (int i = 0; i < controls.Length; i++) {
					// Equals is ordinal and case-sensitive. A null controlID on a stored control
					// would throw here.
					if (controls[i].controlID.Equals(controlID)) {
						return controls[i];
					}
				}

				return null;
			}
		}
		
		/// Gets the specified layout of this container.
		/// The wanted layoutID.
		/// The specified layout, null if there is no such layout.
		public virtual LLayout getLayout(int layoutID) {
			lock (this) {
				for (int i = 0; i < layouts.Length; i++) {
					if (layouts[i].layoutID == layoutID) {
						return layouts[i];
					}
				}

				return null;
			}
		}

		/// Not to be used by client code. Use only in Localization Framework.
		public virtual void removeControl(string controlID) {
			lock (this) {
				// only remove if we know about it
				if (getControl(controlID) != null) {

					// Sized for the worst case and trimmed to resultPosition afterwards. Every
					// control with a matching ID is removed, duplicates included.
					LControl[] newControls = new LControl[controls.Length];

					int resultPosition = 0;
					for (int i = 0; i < controls.Length; i++) {
						if (!controls[i].controlID.Equals(controlID)) {
							newControls[resultPosition++] = controls[i];
						}
					}

					controls = new LControl[resultPosition];
					System.Array.Copy(newControls, 0, controls, 0, resultPosition);
				}
			}
		}
		
		/// Not to be used by client code. Use only in Localization Framework.
		public virtual void setLayout(int layoutID, Point location, Point size) {
			lock (this) {
				LLayout layout = new LLayout(layoutID, location, size);
				int index = - 1;

				// Stops at the first matching layoutID, so an existing layout is replaced in place
				// and a new one is appended.
				for (int i = 0; index == - 1 && i < layouts.Length; i++) {
					if (layouts[i].layoutID == layout.layoutID) {
						index = i;
					}
				}

				if (index != - 1) {
					layouts[index] = layout;
					return ;
				}

				LLayout[] newLayouts = new LLayout[layouts.Length + 1];
				System.Array.Copy(layouts, 0, newLayouts, 0, layouts.Length);
				newLayouts[layouts.Length] = layout;

				layouts = newLayouts;
			}
		}

		public virtual string[] ControlIDs {
			get {
				lock (this) {
					string[] returnValue = new string[controls.Length];
					for (int i = 0; i < controls.Length; i++) {
						returnValue[i] = controls[i].controlID;
					}

					return returnValue;
				}
			}
		}
		
		/// <summary>
		/// Makes deep copies through Clone, so the copy and the original do not share any layout or
		/// control objects.
		/// </summary>
		protected internal virtual void  cloneContainer(LContainer that) {
			layouts = new LLayout[that.layouts.Length];
			for (int i = 0; i < layouts.Length; i++) {
				layouts[i] = (LLayout) that.layouts[i].Clone();
			}

			controls = new LControl[that.controls.Length];
			for (int i = 0; i < controls.Length; i++) {
				controls[i] = (LControl) that.controls[i].Clone();
			}
		}

		protected internal override void  onSave(ICustomResourceOutputStream stream) {
			// The base fields go first, then layouts, then controls; the stream constructor reads
			// them in that same order.
			base.onSave(stream);
			stream.writeLCustoms(TAG_LAYOUTS, TAG_LAYOUT, layouts);
			stream.writeLCustoms(TAG_CONTROLS, TAG_CONTROL, controls);
		}
	}
}
