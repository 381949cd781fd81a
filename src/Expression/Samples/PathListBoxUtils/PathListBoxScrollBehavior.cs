/*
 * Smoothly scrolls a PathListBox, the ListBox it is attached to, by whole items. The Increment,
 * Decrement and ScrollSelected commands all go through Scroll. Scroll computes the new
 * StartItemIndex, wrapping it or refusing to move, and sets it at once. AnimateStart then animates
 * each LayoutPath's Start from a value shifted by the scrolled distance back to its current value,
 * so items glide into place. A single storyboard is reused across calls. When a scroll arrives
 * mid-animation, the storyboard is paused and its animations are extended rather than rebuilt.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using Microsoft.Expression.Interactivity.Core;
using System.Windows.Interactivity;
using Microsoft.Expression.Controls;

namespace Expression.Samples.PathListBoxUtils
{
    public class PathListBoxScrollBehavior:Behavior<ListBox>
    {
        /// <summary>
        /// Number of items moved by each Increment or Decrement; defaults to 1.
        /// </summary>
        public int Amount
        {
            get { return (int)base.GetValue(PathListBoxScrollBehavior.AmountProperty); }
            set { base.SetValue(PathListBoxScrollBehavior.AmountProperty, value); }
        }

        /// <summary>
        /// LocalOffset on the path that ScrollSelected moves the tagged item to; defaults to 1.0.
        /// </summary>
        public double DesiredOffset
        {
            get { return (double)base.GetValue(PathListBoxScrollBehavior.DesiredOffsetProperty); }
            set { base.SetValue(PathListBoxScrollBehavior.DesiredOffsetProperty, value); }
        }

        /// <summary>
        /// Length of one scroll animation; Duration.Automatic is treated as one second by Scroll.
        /// </summary>
        public Duration Duration
        {
            get { return (Duration)base.GetValue(PathListBoxScrollBehavior.DurationProperty); }
            set { base.SetValue(PathListBoxScrollBehavior.DurationProperty, value); }
        }

        public EasingFunctionBase Ease
        {
            get { return (EasingFunctionBase)base.GetValue(PathListBoxScrollBehavior.EaseProperty); }
            set { base.SetValue(PathListBoxScrollBehavior.EaseProperty, value); }
        }

        /// <summary>
        /// When true, the item scrolling into view is made transparent until the storyboard
        /// completes.
        /// </summary>
        public bool HideEnteringItem
        {
            get { return (bool)base.GetValue(PathListBoxScrollBehavior.HideEnteringItemProperty); }
            set { base.SetValue(PathListBoxScrollBehavior.HideEnteringItemProperty, value); }
        }

        /// <summary>
        /// The storyboard is created once here and reused by every scroll; its Completed handler
        /// makes any hidden entering item visible again.
        /// </summary>
        public PathListBoxScrollBehavior()
        {
            IncrementCommand = new ActionCommand(Increment);
            DecrementCommand = new ActionCommand(Decrement);
            ScrollSelectedCommand = new ActionCommand(ScrollSelected);
            startPropertyStoryboard = new Storyboard();
            startPropertyStoryboard.Completed += new EventHandler(StartPropertyStoryboard_Completed);
        }

        public System.Windows.Input.ICommand IncrementCommand { get; private set; }
        public System.Windows.Input.ICommand DecrementCommand { get; private set; }
        public System.Windows.Input.ICommand ScrollSelectedCommand { get; private set; }

        /// <summary>
        /// Scrolls so that the container of the item stored in Tag lands on the arranged item whose
        /// LocalOffset is nearest DesiredOffset. Without a PathListBox, a Tag, or arranged
        /// containers for both, nothing happens.
        /// </summary>
        private void ScrollSelected()
        {
            PathListBox pathListbox = AssociatedObject as PathListBox;
            if (pathListbox == null || pathListbox.Tag == null)
                return;

            var selectedItem = pathListbox.ItemContainerGenerator.ContainerFromItem(pathListbox.Tag) as PathListBoxItem;
            PathListBoxItem desiredItem = null;

            // Only containers that are currently arranged on a path compete; the first one found
            // is kept on ties.
            for (int i = 0; i < pathListbox.Items.Count; i++)
            {
                var itemContainer = pathListbox.ItemContainerGenerator.ContainerFromIndex(i) as PathListBoxItem;
                if (itemContainer != null && itemContainer.IsArranged)
                {
                    if (desiredItem == null)
                        desiredItem = itemContainer;
                    else if (Math.Abs(itemContainer.LocalOffset - DesiredOffset) < Math.Abs(desiredItem.LocalOffset - DesiredOffset))
                        desiredItem = itemContainer;
                }
            }

            if (desiredItem == null || selectedItem == null || selectedItem.IsArranged == false || desiredItem.IsArranged == false)
                return;

            int increment = 0;
            // The first two cases handle going around the end of the list. With 10 items, a
            // selected item at index 8 and offset 0.2, and a desired item at index 2 and offset
            // 0.5, the first case applies: increment = -(10 - 8 + 2) = -4.
            if (selectedItem.GlobalOffset < desiredItem.GlobalOffset && selectedItem.GlobalIndex > desiredItem.GlobalIndex)
                increment = -(pathListbox.Items.Count - selectedItem.GlobalIndex + desiredItem.GlobalIndex);
            else if (selectedItem.GlobalOffset > desiredItem.GlobalOffset && selectedItem.GlobalIndex < desiredItem.GlobalIndex)
                increment = pathListbox.Items.Count - desiredItem.GlobalIndex + selectedItem.GlobalIndex;
            else
                increment = selectedItem.GlobalIndex - desiredItem.GlobalIndex;

            // Hiding is switched off for this jump and the caller's setting is restored
            // afterwards.
            bool originalHide = HideEnteringItem;
            HideEnteringItem = false;
            Scroll(increment);
            HideEnteringItem = originalHide;
        }

        private void Increment()
        {
            Scroll(Amount);
        }
        
        private void Decrement()
        {
            Scroll(-Amount);
        }

        /// <summary>
        /// Target StartItemIndex computed by Scroll; -1 means none is pending, and
        /// UpdateStartItemIndex resets it to -1 after applying it.
        /// </summary>
        private int newIndex = -1;

        /// <summary>
        /// Every exit path restores HideEnteringItem, because the method may switch it off for
        /// multi-item jumps.
        /// </summary>
        private void Scroll(int increment)
        {
            bool originalHide = HideEnteringItem;
            // Jumps of more than one item never hide the entering item.
            if (Math.Abs(increment) > 1)
                HideEnteringItem = false;

            PathListBox pathListBox = AssociatedObject as PathListBox;
            // A list with zero or one item has nothing to scroll.
            if (pathListBox == null || pathListBox.Items == null || pathListBox.Items.Count <= 1)
            {
                HideEnteringItem = originalHide;
                return;
            }

            //Verify that StartItemIndex is valid.  Prevents Animation exception for certain properties
            if (pathListBox.StartItemIndex >= pathListBox.Items.Count)
                pathListBox.StartItemIndex = 0;

            //StartItemIndex might be a rounded value so we need to make sure that we take that into account.
            double currentIndex = Math.Max(0, Math.Round(pathListBox.StartItemIndex));

            int itemsCount = pathListBox.Items.Count;

            if (newIndex != -1)
                currentIndex = newIndex;

            // C# % keeps the sign of the dividend. With 5 items, index 3 and increment 4 give 2.
            // Index 3 and increment -4 give -1, which becomes 4 with WrapItems; without WrapItems
            // the scroll is abandoned.
            int newIndex_ = (int)((currentIndex + increment) % itemsCount);

            if (newIndex_ < 0)
            {
                if (pathListBox.WrapItems)
                    newIndex_ += itemsCount;
                else
                {
                    HideEnteringItem = originalHide;
                    return;
                }
            }

            newIndex = newIndex_;
         
            TimeSpan elapsedTime = new TimeSpan();
            // If an animation is running, it is paused and its elapsed time is kept so the next
            // animation can continue from it. Otherwise the old animations are discarded.
            if (IsStoryboardPlaying())
            {
                elapsedTime = startPropertyStoryboard.GetCurrentTime();
                startPropertyStoryboard.Pause();
            }
            else
            {
                startPropertyStoryboard.Stop();
                startPropertyStoryboard.Children.Clear();
            }

            // The new length is the elapsed time plus one full Duration. For example, a storyboard
            // interrupted at 0.4 s with a 1 s Duration runs for 1.4 s.
            Duration newDuration = new Duration(elapsedTime);
            if (Duration == Duration.Automatic)
                newDuration += new TimeSpan(0, 0, 1);
            else
                newDuration += Duration;


            // One animation is built or reused for each layout path. A non-zero elapsed time marks
            // the storyboard as interrupted.
            for (int i = 0; i < pathListBox.LayoutPaths.Count; i++)
                AnimateStart(pathListBox, increment, i, (int)currentIndex, newDuration, !TimeSpan.Equals(elapsedTime, new TimeSpan()));

            // StartItemIndex jumps to its final value before the animation begins. The animation
            // only shifts LayoutPath.Start from an offset back to its resting value, so the items
            // appear to travel.
            UpdateStartItemIndex(pathListBox);


            startPropertyStoryboard.Begin();
            HideEnteringItem = originalHide;
        }

        /// <summary>
        /// Updated the pathListBox StartItemIndex to the value of newIndex and then reset newIndex
        /// </summary>
        /// <param name="pathListBox"></param>
        private void UpdateStartItemIndex(PathListBox pathListBox)
        {
            pathListBox.StartItemIndex = newIndex;
            newIndex = -1;
        }

        private void ShowItems()
        {
            if (enteringItem != null)
            {
                enteringItem.Opacity = 1;
                enteringItem = null;
            }
        }

        /// <summary>
        /// Item made transparent by AnimateStart; ShowItems restores its opacity and clears it.
        /// </summary>
        private PathListBoxItem enteringItem;

        private Storyboard startPropertyStoryboard;
        
        private void StartPropertyStoryboard_Completed(object sender, EventArgs e)
        {
            ShowItems();
        }
        
        /// <summary>
        /// Sets up the Start animation for one layout path. It measures the offset gap between two
        /// consecutive arranged items and multiplies it by the increment. That product is the
        /// distance the path's Start is displaced at the beginning of the animation. It returns
        /// early for a null path, a zero increment, or no arranged pair.
        /// </summary>
        private void AnimateStart(PathListBox pathListBox, int increment, int layoutPathIndex, int startItemIndex, Duration newDuration, bool isStoryboardInterruped)
        {
            //Average Item-Speed of LayoutPath at layoutPathIndex * TimeSpan = Start Difference of the new Path

            LayoutPath layoutPath = pathListBox.LayoutPaths[layoutPathIndex];

            if (layoutPath == null || increment == 0)
                return;

            //Find the arranged items
            int itemsCount = pathListBox.Items.Count;
            int firstItem = 0;
            int lastItem = 0;
            firstItem = pathListBox.GetFirstArrangedIndex(layoutPathIndex);
            // The item after the first arranged one, wrapping to index 0 past the end.
            lastItem = (firstItem + 1) % itemsCount;
            PathListBoxItem firstItemContainer = (PathListBoxItem)pathListBox.ItemContainerGenerator.ContainerFromIndex(firstItem);
            PathListBoxItem lastItemContainer = (PathListBoxItem)pathListBox.ItemContainerGenerator.ContainerFromIndex(lastItem);

            // With wrapping, both indices advance together until an arranged consecutive pair is
            // found. Each pair is tried once; with none, the path is not animated, as without wrapping.
            if (!firstItemContainer.IsArranged || !lastItemContainer.IsArranged)
            {
                if (pathListBox.WrapItems)
                {
                    int pairsLeft = itemsCount;
                    // pairsLeft starts at itemsCount and is pre-decremented, so the pair is
                    // advanced at most itemsCount - 1 times.
                    while ((!firstItemContainer.IsArranged || !lastItemContainer.IsArranged) && --pairsLeft > 0)
                    {
                        firstItem = (firstItem + 1) % itemsCount;
                        lastItem = (lastItem + 1) % itemsCount;
                        firstItemContainer = (PathListBoxItem)pathListBox.ItemContainerGenerator.ContainerFromIndex(firstItem);
                        lastItemContainer = (PathListBoxItem)pathListBox.ItemContainerGenerator.ContainerFromIndex(lastItem);
                    }
                    if (!firstItemContainer.IsArranged || !lastItemContainer.IsArranged)
                        return;
                }
                else
                {
                    return;
                }
            }

            double firstToLastDistance = 0;
            // When the first item lies later on the path than the next one, the gap is taken
            // across the path's end. For example, offsets 0.9 and 0.1 give 1 - 0.9 + 0.1 = 0.2,
            // and an increment of 2 makes the distance 0.4.
            if (firstItemContainer.LocalOffset > lastItemContainer.LocalOffset)
                firstToLastDistance = increment * (1 - firstItemContainer.LocalOffset + lastItemContainer.LocalOffset);
            else
                firstToLastDistance = increment * (lastItemContainer.LocalOffset - firstItemContainer.LocalOffset);


            double start = layoutPath.Start;
            double desiredStart = layoutPath.Start;

            PropertyPath propertyPath = new PropertyPath(String.Format("(ec:PathListBox.LayoutPaths)[{0}].(ec:LayoutPath.Start)", layoutPathIndex));

            DoubleAnimation animation = null;
            // When interrupted, the existing animation for this path is reused and its To value
            // stays the target, while start keeps the value still in flight (the paused animation
            // holds it), so stacked scrolls add up instead of restarting.
            if (isStoryboardInterruped)
            {
                //We should look for a StartAnimation in our storyboard and use that one as a base for the continued value.
                for (int i = 0; i < startPropertyStoryboard.Children.Count; i++)
                {
                    DoubleAnimation currentAnimation = (DoubleAnimation)startPropertyStoryboard.Children[i];
                    PropertyPath currentPropertyPath = Storyboard.GetTargetProperty(currentAnimation);

                    if (currentAnimation != null && string.Equals(currentPropertyPath.Path, propertyPath.Path))
                    {
                        animation = currentAnimation;
                        break;
                    }
                }

                // The previous target stays the destination, while start is the paused in-flight
                // value plus the new distance.
                desiredStart = animation.To.Value;

                // The item hidden by the interrupted scroll is shown before a new one may be
                // hidden.
                ShowItems();
            }
            else
            {
                animation = new DoubleAnimation();
                Storyboard.SetTarget(animation, pathListBox);
                Storyboard.SetTargetProperty(animation, propertyPath);

                startPropertyStoryboard.Children.Add(animation);
            }


            start += firstToLastDistance;

            int newItemIndex = 0;
            // Forward scrolls bring in the item after the last arranged one; backward scrolls
            // bring in the item before the first, with -1 wrapping to itemsCount - 1 when
            // WrapItems is set.
            if (increment > 0)
            {
                newItemIndex = pathListBox.GetLastArrangedIndex(layoutPathIndex);
                newItemIndex = (newItemIndex + 1) % itemsCount;
            }
            else
            {
                newItemIndex = ((pathListBox.GetFirstArrangedIndex(layoutPathIndex) - 1) % itemsCount);
                if (newItemIndex < 0 && pathListBox.WrapItems)
                    newItemIndex += itemsCount;
            }

            PathListBoxItem newItem = (PathListBoxItem)pathListBox.ItemContainerGenerator.ContainerFromIndex(newItemIndex);
            // Only the most recently processed path's entering item is remembered.
            if (newItem != null && HideEnteringItem)
            {
                enteringItem = newItem;
                enteringItem.Opacity = 0;
            }

            animation.Duration = newDuration;
            //This small modification to the 'start' value prevents the enteringItem
            //from going to the wrong position during animation
            animation.From = start + 0.0001;
            animation.To = desiredStart;
            animation.EasingFunction = Ease;
        }
        
        /// <summary>
        /// Checks if the Storyboard contains any animations with a CurrentState == Active
        /// </summary>
        /// <returns>true false</returns>
        private bool IsStoryboardPlaying()
        {
            // A storyboard with no animations counts as not playing without querying its clock.
            if (startPropertyStoryboard.Children.Count <= 0)
                return false;
            return startPropertyStoryboard.GetCurrentState() == ClockState.Active;
        }

        /// <summary>
        /// Defaults: Amount 1, DesiredOffset 1.0, Duration one second, Ease none, HideEnteringItem
        /// false.
        /// </summary>
        public static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register("Amount", typeof(int), typeof(PathListBoxScrollBehavior), new PropertyMetadata(1));

        public static readonly DependencyProperty DesiredOffsetProperty =
            DependencyProperty.Register("DesiredOffset", typeof(double), typeof(PathListBoxScrollBehavior), new PropertyMetadata(1.0));

        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(Duration), typeof(PathListBoxScrollBehavior), new PropertyMetadata(new Duration(new TimeSpan(0, 0, 1))));

        public static readonly DependencyProperty EaseProperty =
            DependencyProperty.Register("Ease", typeof(EasingFunctionBase), typeof(PathListBoxScrollBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty HideEnteringItemProperty =
            DependencyProperty.Register("HideEnteringItem", typeof(bool), typeof(PathListBoxScrollBehavior), new PropertyMetadata(false));
    }
}
