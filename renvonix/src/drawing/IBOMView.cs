/*
 * Bill-of-materials view placed on a sheet, joining drafting, drag, header-property and alignment
 * contracts. It gives its table, border figure, rendered image, header and data cells, and a row
 * range from FirstRow to LastRow.
 */
#region

using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.BOM;
using IHeaderPropertiesOwner = com.renvonix.design.IHeaderPropertiesOwner;

#endregion



namespace com.renvonix.drawing
{
    public interface IBOMView :
        ISheetInhabitant,
        IDraftingComponent,
        IDragItem,
        IHeaderPropertiesOwner,
        IAlignmentTarget
    {
        IBOMTable BOMTable { get; }

        FigureUV BorderFigure { get; }
        System.Drawing.Image BomImage { get; }

        IBOMCell[] HeaderCells { get; }

        int FirstRow { get; }

        int LastRow { get; }

        /// <summary>
        /// Data cells are asked for at a given DateTime, while header cells take no argument.
        /// </summary>
        IBOMCell[] getDataCells(System.DateTime time);

        EntityHeaderProperties HeaderProperties { get; }

        /// <summary>
        /// Returns an IBOMTable, the same type as the BOMTable property.
        /// </summary>
        IBOMTable loadBOMTable();
    }
}
