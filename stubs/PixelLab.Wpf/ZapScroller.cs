// Stand-in for PixelLab.Wpf's ZapScroller: an ItemsControl that shows one item at a time, the one
// at CurrentItemIndex, with ItemCount. Only the members that CCDash calls are here.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace PixelLab.Wpf
{
    public class ZapScroller : ItemsControl
    {
        public static readonly DependencyProperty CurrentItemIndexProperty = DependencyProperty.Register(
            "CurrentItemIndex", typeof(int), typeof(ZapScroller),
            new FrameworkPropertyMetadata(0, (d, e) => ((ZapScroller)d).ShowCurrent(), (d, v) => ((ZapScroller)d).Coerce((int)v)));

        public ZapScroller()
        {
            ItemContainerGenerator.StatusChanged += (s, e) => ShowCurrent();
        }

        /// <summary>The index of the item shown.</summary>
        public int CurrentItemIndex
        {
            get { return (int)GetValue(CurrentItemIndexProperty); }
            set { SetValue(CurrentItemIndexProperty, value); }
        }

        /// <summary>The number of items.</summary>
        public int ItemCount
        {
            get { return Items.Count; }
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            CoerceValue(CurrentItemIndexProperty);
            ShowCurrent();
        }

        private object Coerce(int index)
        {
            return Items.Count == 0 ? 0 : System.Math.Max(0, System.Math.Min(index, Items.Count - 1));
        }

        private void ShowCurrent()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                UIElement container = ItemContainerGenerator.ContainerFromIndex(i) as UIElement;
                if (container != null)
                {
                    container.Visibility = i == CurrentItemIndex ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }
}
