/*
 * Holds the settings for publishing one item to PDF: page size and margins, where the 3D model
 * sits on the page, which template and view to use, what to include, and the user's texts with
 * their fonts and colours. Callers set the public fields directly, and the two add methods fill
 * the property ID list and the saved view list. Equals compares nearly every setting field by
 * field. GetHashCode returns a constant so that hashed collections stay consistent with Equals.
 */
namespace com.renvonix.engineering
{
	using Array = com.objectspace.jgl.Array;
	using HashMap = com.objectspace.jgl.HashMap;
	using InputIterator = com.objectspace.jgl.InputIterator;
	using Sequence = com.objectspace.jgl.Sequence;
    using System.Drawing;

    /// <summary>
    /// Item to which the PDF is to be Generated
    /// </summary>
    public class PDFPublishItem
	{
		/// <summary>
		/// Shared static font, built once when the class is initialised; the per-item font fields
		/// below start from the Windows Forms default font instead.
		/// </summary>
		public static readonly Font DEFAULT_TEXT_FONT = new Font(new FontFamily("Verdana"), 10.0F);
		/// <summary>
		/// Width and height are doubles that start from the integer DEFAULT_PAGE_WIDTH and
		/// DEFAULT_PAGE_HEIGHT; Equals compares them exactly.
		/// </summary>
		public double pageWidth = DEFAULT_PAGE_WIDTH;
		public double pageHeight = DEFAULT_PAGE_HEIGHT;
		public int marginLeft = DEFAULT_PAGE_MARGIN_LEFT;
		public int marginTop = DEFAULT_PAGE_MARGIN_TOP;
		public int marginRight = DEFAULT_PAGE_MARGIN_RIGHT;
		public int marginBottom = DEFAULT_PAGE_MARGIN_BOTTOM;
        // Model 3D Location relative to page size
        public double model3DLeft;
        public double model3DTop;
        public double model3DRight;
        public double model3DBottom;
		public bool publishInExplodedState = true;
		public bool addSteps;
		public bool publishDesignProperties;
		public bool publishPhysicalProperties;
		public bool isExplodedView;
        public System.Drawing.Font stepsTextFont = System.Windows.Forms.Control.DefaultFont;
		public Color stepsTextColor = System.Drawing.Color.Black;
		/// <summary>
		/// Filled by addPhysicalAndDesignProperties, which replaces its whole contents, so it holds
		/// the physical IDs first and then the design IDs.
		/// </summary>
		public com.objectspace.jgl.Array propsIDsList = new com.objectspace.jgl.Array();

		/// <summary> the list of saved view names </summary>
		public Array savedViewNames = new Array();
		public int configID = -1;
		public string explodedViewName;

		public string explodedViewID;

		public string posterImageFileName;

		public string posterPDFFilePath;

		public int selectedTemplate;

		/// <summary>
		/// Template codes are distinct plain integers kept in selectedTemplate, grouped by kind
		/// into separate ranges: model layouts 1 to 5, exploded views 8 to 18, drawings 128 and
		/// 129, BOM pages 512 and 513, and cover, image and text pages from 2048.
		/// </summary>
		public const int NO_TEMPLATE = 0;
		public const int MODEL_ONLY_FULL_PAGE_TEMPLATE = 1;
		public const int MODEL_ONLY_HALF_PAGE_TEMPLATE = 2;
		public const int MODEL_WITH_ONE_TEXT_BOX_TEMPLATE = 3;
		public const int MODEL_WITH_TWO_TEXT_BOXES_TEMPLATE = 4;
		public const int MODEL_WITH_INTERACTIVE_BOM_TEMPLATE = 5;

		public const int EXPLODED_VIEW_ONLY_FULL_PAGE_TEMPLATE = 8;
		public const int EXPLODED_VIEW_ONLY_HALF_PAGE_TEMPLATE = 9;
		public const int EXPLODED_VIEW_WITH_STEPS_HALF_PAGE_TEMPLATE = 16;
		public const int EXPLODED_VIEW_WITH_STEPS_ON_LEFT_TEMPLATE = 17;
		public const int EXPLODED_VIEW_WITH_STEPS_ON_LEFT_AND_TEXT_TEMPLATE = 18;
		public const int DRAWING_ONLY_FULL_PAGE_TEMPLATE = 128;

		public const int DRAWING_ONLY_HALF_PAGE_AND_TEXT_TEMPLATE = 129;

		public const int BOM_ONLY_FULL_PAGE_TEMPLATE = 512;

		public const int BOM_ONLY_HALF_PAGE_AND_TEXT_TEMPLATE = 513;

		public const int COVER_PAGE_TEMPLATE = 2048;
		public const int IMAGE_AND_TEXT_TEMPLATE = 2049;

		public const int TEXT_ONLY_FULL_PAGE_TEMPLATE = 2050;

		public const int PRINTER_UNKNOWN = -1;
		public const int PRINTER_ADOBE_PDF = 0;
		public const int PRINTER_PDF_CREATOR = 1;
		public const int PRINTER_PDF_995 = 2;
		public const int PRINTER_PDFILL = 3;

		public const int PDF_OTHER = -1;
		public const int PDF_LANDSCAPE = 0;
		public const int PDF_POTRAIT = 1;

		public const int DEFAULT_PAGE_WIDTH = 800;
		public const int DEFAULT_PAGE_HEIGHT = 600;
		public const double DEFAULT_TEXT_SIZE_FOR_STEP_INFORMATION = 8.0D;
		public const int DEFAULT_PAGE_MARGIN_LEFT = 36;
		public const int DEFAULT_PAGE_MARGIN_TOP = 36;
		public const int DEFAULT_PAGE_MARGIN_RIGHT = 36;
		public const int DEFAULT_PAGE_MARGIN_BOTTOM = 36;

		/// <summary>
		/// User entered Title of the model
		/// </summary>
		public string modelTitle;

		/// <summary>
		/// User entered footer
		/// </summary>
		public string footer;

		/// <summary>
		/// User entered text1
		/// </summary>
		public string text1;

		/// <summary>
		/// User entered text2
		/// </summary>
		public string text2;

        /// <summary>
        /// Fonts for the user entred text entities
        /// </summary>
        public System.Drawing.Font modelTitleFont = System.Windows.Forms.Control.DefaultFont;
		public Color modelTitleColor = System.Drawing.Color.Black;

        public System.Drawing.Font footerFont = System.Windows.Forms.Control.DefaultFont;
		public Color footerColor = System.Drawing.Color.Black;

        public System.Drawing.Font text1Font = System.Windows.Forms.Control.DefaultFont;
		public Color text1Color = System.Drawing.Color.Black;

        public System.Drawing.Font text2Font = System.Windows.Forms.Control.DefaultFont;
		public Color text2Color = Color.Black;

		/// <summary>
		/// Image To be Present in the PDF
		/// </summary>
		public string imageToBePublished;

		/// <summary>
		/// Logo To be Present in the PDF
		/// </summary>
		public string logoToBePublished;

		/// <summary>
		/// Returns false for null, then checks groups of fields and returns false at the first
		/// difference: 3D placement and margins, configuration and page size, publishing flags and
		/// template, fonts, colours and the two lists, and finally the seven strings.
		/// explodedViewID and the poster fields take no part. Any non-null argument is cast to
		/// PDFPublishItem.
		/// </summary>
		public override bool Equals(object otherItem)
		{
			if (otherItem == null)
			{
				return false;
			}
			else
			{
				PDFPublishItem temp = (PDFPublishItem)otherItem;
				// Doubles are compared with exact inequality, so positions that differ only by
				// rounding count as different.
				if (temp.model3DBottom != this.model3DBottom || temp.model3DLeft != this.model3DLeft || temp.model3DRight != this.model3DRight || temp.model3DTop != this.model3DTop || temp.marginLeft != this.marginLeft || temp.marginTop != this.marginTop || temp.marginRight != this.marginRight || temp.marginBottom != this.marginBottom)
				{
					return false;
				}

				if (temp.configID != this.configID || temp.isExplodedView != this.isExplodedView || temp.pageHeight != this.pageHeight || temp.pageWidth != this.pageWidth)
				{
                    return false;
				}

                if (temp.publishDesignProperties != this.publishDesignProperties || temp.publishInExplodedState != this.publishInExplodedState || temp.addSteps != this.addSteps || temp.publishPhysicalProperties != this.publishPhysicalProperties || temp.selectedTemplate != this.selectedTemplate)
				{
					return false;
                }

                // Fonts and colours use their own Equals, which compare by value; the two lists
                // use the jgl equals method.
                if (! temp.stepsTextFont.Equals(this.stepsTextFont) || ! temp.stepsTextColor.Equals(this.stepsTextColor) || ! temp.footerFont.Equals(this.footerFont) || ! temp.footerColor.Equals(this.footerColor) || ! temp.modelTitleFont.Equals(this.modelTitleFont) || ! temp.modelTitleColor.Equals(this.modelTitleColor) || ! temp.text1Font.Equals(this.text1Font) || ! temp.text1Color.Equals(this.text1Color) || ! temp.text2Font.Equals(this.text2Font) || ! temp.text2Color.Equals(this.text2Color) || ! temp.savedViewNames.equals(this.savedViewNames) || ! temp.propsIDsList.equals(this.propsIDsList))
				{
					return false;
				}
				else if (this.explodedViewName != null && temp.explodedViewName != null)
				{
                    // Each string pair follows one rule: if both are non-null they are compared
                    // ordinally and case-sensitively, exactly one null is a mismatch, and both
                    // null match. For example "Base" and "base" differ, while two null titles
                    // pass.
                    if (System.String.CompareOrdinal(this.explodedViewName, temp.explodedViewName) != 0)
					{
						return false;
					}
				}
				else if (this.explodedViewName != null || temp.explodedViewName != null)
				{
					return false;
				}

				if (this.modelTitle != null && temp.modelTitle != null)
				{
                    if (System.String.CompareOrdinal(this.modelTitle, temp.modelTitle) != 0)
					{
						return false;
					}
				}
				else if (this.modelTitle != null || temp.modelTitle != null)
				{
					return false;
				}

				if (this.footer != null && temp.footer != null)
				{
                    if (System.String.CompareOrdinal(this.footer, temp.footer) != 0)
					{
						return false;
					}
				}
				else if (this.footer != null || temp.footer != null)
				{
					return false;
				}

				if (this.text1 != null && temp.text1 != null)
				{
                    if (System.String.CompareOrdinal(this.text1, temp.text1) != 0)
					{
						return false;
					}
				}
				else if (this.text1 != null || temp.text1 != null)
				{
					return false;
				}


				if (this.text2 != null && temp.text2 != null)
				{
                    if (System.String.CompareOrdinal(this.text2, temp.text2) != 0)
					{
						return false;
					}
				}
				else if (this.text2 != null || temp.text2 != null)
				{
					return false;
				}

				if (this.imageToBePublished != null && temp.imageToBePublished != null)
				{
                    if (System.String.CompareOrdinal(this.imageToBePublished, temp.imageToBePublished) != 0)
					{
						return false;
					}
				}
				else if (this.imageToBePublished != null || temp.imageToBePublished != null)
				{
					return false;
				}

				// The logo pair is the last check, so its outcome is the method's result; reaching
				// here means every earlier group matched.
				if (this.logoToBePublished != null && temp.logoToBePublished != null)
				{
                    if (System.String.CompareOrdinal(this.logoToBePublished, temp.logoToBePublished) != 0)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else if (this.logoToBePublished == null && temp.logoToBePublished == null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// A constant keeps the hash contract with Equals for any pair of items Equals accepts,
		/// since equal items always get the same code.
		/// </summary>
		public override int GetHashCode()
		{
			return 1;
		}

		/// <summary>
		/// Rebuilds propsIDsList from scratch, adding the physical IDs first in array order and
		/// then the design IDs. A null or empty array adds nothing. For example {3, 5} and {7} give
		/// [3, 5, 7], and two nulls leave the list empty.
		/// </summary>
		public virtual void addPhysicalAndDesignProperties(int[] phyPropIDs, int[] dsnPropIDs)
		{
			propsIDsList.clear();
			if (!(phyPropIDs == null || phyPropIDs.Length == 0))
			{
				for (int phyPropIndex = 0; phyPropIndex < phyPropIDs.Length; phyPropIndex++)
				{
					propsIDsList.add(phyPropIDs[phyPropIndex]);
				}
			}

			if (!(dsnPropIDs == null || dsnPropIDs.Length == 0))
			{
				for (int dsnPropIndex = 0; dsnPropIndex < dsnPropIDs.Length; dsnPropIndex++)
				{
					propsIDsList.add(dsnPropIDs[dsnPropIndex]);
				}
			}
		}

		/// <summary>
		/// Appends to savedViewNames without clearing it, so repeated calls accumulate and
		/// duplicate names are kept. A null or empty sequence leaves the list unchanged.
		/// </summary>
		public virtual void addSavedViewNames(com.objectspace.jgl.Sequence viewNames)
		{
			if (!(viewNames == null || viewNames.size() <= 0))
			{
				com.objectspace.jgl.ForwardIterator iter = viewNames.start();
				while (!((InputIterator)iter).atEnd())
				{
					// nextElement returns the current element and moves the iterator on; nothing
					// else in the loop advances it, so the loop ends only through this call.
					savedViewNames.add(((com.objectspace.jgl.Enumeration)iter).nextElement());
				}
			}
		}
	}

}
