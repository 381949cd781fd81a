/*
 * Supplies design-time metadata for the properties of PathListBoxItemTransformer and
 * PathListBoxScrollBehavior through the Microsoft.Windows.Design IProvideAttributeTable contract.
 * A single AttributeTableBuilder collects, per property, a category, a display order, a
 * description and, for numeric properties, number ranges and step sizes, then turns them into one
 * AttributeTable. Properties are named by string, so the compiler does not check them: renaming a
 * property on either type needs the matching string changed here.
 */
namespace Expression.Samples.PathListBoxUtils.Design
{
    using System.ComponentModel;
    using Microsoft.Windows.Design.Metadata;
    using Microsoft.Windows.Design.PropertyEditing;

    #region MetadataStore

    /// <summary>
    /// Holds no state besides one category name, and each read of AttributeTable builds its table
    /// from scratch.
    /// </summary>
    public class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Category name used only for the scroll behavior properties; the transformer properties
        /// use the local itemTransformer name instead.
        /// </summary>
        readonly string CommonCategoryName = "Common Properties";

        public AttributeTable AttributeTable
        {
            get
            {
                // A new builder on every get, so each read of the property returns a freshly built
                // table.
                var builder = new AttributeTableBuilder();

                // All seven transformer properties share this one category.
                string itemTransformer = "Item Transformer";
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "OpacityRange", new CategoryAttribute(itemTransformer));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "ScaleRange", new CategoryAttribute(itemTransformer));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "AngleRange", new CategoryAttribute(itemTransformer));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "UseGlobalOffset", new CategoryAttribute(itemTransformer));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Shift", new CategoryAttribute(itemTransformer));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "IsCentered", new CategoryAttribute(itemTransformer));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Ease", new CategoryAttribute(itemTransformer));

                // Each CreateAfter call places a property after the one assigned just before it,
                // starting from PropertyOrder.Default. The chain gives the display order
                // OpacityRange, ScaleRange, AngleRange, Ease, Shift, IsCentered, UseGlobalOffset,
                // which differs from the category lines above. To move or insert a property, move
                // or insert its line within this chain.
                PropertyOrder propOrder = null;
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "OpacityRange", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(PropertyOrder.Default)));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "ScaleRange", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "AngleRange", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Ease", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Shift", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "IsCentered", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "UseGlobalOffset", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));

                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "OpacityRange", new DescriptionAttribute("Gets or sets the range of values to use for the opacity."));
                // The arguments are hard minimum, minimum, maximum, hard maximum and whether Auto
                // is allowed, so the editor keeps OpacityRange between 0 and 1 with no Auto value.
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "OpacityRange", new NumberRangesAttribute(
                                0,
                                0,
                                1,
                                1,
                                false));
                // The arguments are the small, default and large step; for example, one large step
                // raises 0.5 to 0.6.
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "OpacityRange", new NumberIncrementsAttribute(
                               0.01,
                               0.1,
                               0.1));

                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "ScaleRange", new DescriptionAttribute("Gets or sets the range of values to use for the scale."));
                // ScaleRange gets step sizes but no NumberRangesAttribute, so the designer puts no
                // bounds on it.
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "ScaleRange", new NumberIncrementsAttribute(
                               0.01,
                               0.1,
                               0.1));

                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "AngleRange", new DescriptionAttribute("Gets or sets the range of angle values to add to the rotation."));
                // Angles step more coarsely than opacity or scale: 0.1 for small changes, 1 by
                // default and 10 for large changes.
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "AngleRange", new NumberIncrementsAttribute(
                               0.1,
                               1.0,
                               10.0));
                // Limits AngleRange to 0 through 360, with no Auto value.
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "AngleRange", new NumberRangesAttribute(
                                0,
                                0,
                                360.0,
                                360.0,
                                false));

                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "UseGlobalOffset", new DescriptionAttribute("Gets or sets whether to use adjust the offset across all paths by using the GlobalOffset instead of LocalOffset as the starting offset for the item."));

                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "IsCentered", new DescriptionAttribute("Gets or sets whether to adjust the offset evenly from the center of the path."));
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Ease", new DescriptionAttribute("Gets or sets the easing function that is used to adjust the offset."));

                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Shift", new DescriptionAttribute("Gets or sets the amount to shift the offset from the beginning of the path."));
                // Shift uses the finest steps here, 0.001, 0.01 and 0.1, within its 0 to 1 range
                // set below.
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Shift", new NumberIncrementsAttribute(
                               0.001,
                               0.01,
                               0.1));
                // Bounds Shift to 0 through 1, with no Auto value.
                builder.AddCustomAttributes(typeof(PathListBoxItemTransformer), "Shift", new NumberRangesAttribute(
                                0,
                                0,
                                1.0,
                                1.0,
                                false));

                // Seven scroll behavior properties are placed in the common category. Increment
                // and SelectedItemPosition get only this category, with no order or description.
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Duration", new CategoryAttribute(this.CommonCategoryName));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Ease", new CategoryAttribute(this.CommonCategoryName));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Increment", new CategoryAttribute(this.CommonCategoryName));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "HideEnteringItem", new CategoryAttribute(this.CommonCategoryName));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "SelectedItemPosition", new CategoryAttribute(this.CommonCategoryName));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Amount", new CategoryAttribute(this.CommonCategoryName));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "DesiredOffset", new CategoryAttribute(this.CommonCategoryName));

                // The order chain restarts from PropertyOrder.Default, so the scroll behavior
                // order is independent of the transformer chain. It gives the order Amount,
                // Duration, Ease, DesiredOffset, HideEnteringItem.
                propOrder = null;
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Amount", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(PropertyOrder.Default)));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Duration", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Ease", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "DesiredOffset", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "HideEnteringItem", new PropertyOrderAttribute(propOrder = PropertyOrder.CreateAfter(propOrder)));

                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Duration", new DescriptionAttribute("Gets or sets the duration of the scroll."));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Amount", new DescriptionAttribute("Gets or sets the amount to increment or decrement the StartItemIndex."));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "Ease", new DescriptionAttribute("Gets or sets the easing function to use when scrolling."));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "DesiredOffset", new DescriptionAttribute("Gets or sets the offset from 0 to 1 along the layout paths associated with this PathListBox to scroll the selected item."));
                // DesiredOffset gets only step sizes here; no NumberRangesAttribute bounds it.
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "DesiredOffset", new NumberIncrementsAttribute(
                               0.001,
                               0.01,
                               0.1));
                builder.AddCustomAttributes(typeof(PathListBoxScrollBehavior), "HideEnteringItem", new DescriptionAttribute("Gets or sets whether to hide the item that will be newly arranged on the path when the StartItemIndex is changed. Use this when scrolling on an open path."));

                // Builds the table from every attribute added above; the builder is not used after
                // this.
                return builder.CreateTable();
            }
        }
    }

    #endregion MetadataStore
}
