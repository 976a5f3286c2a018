using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SnowboardShop
{
    /// <summary>
    /// Wraps its visible children left to right into rows within the width it is given (one row
    /// when the width is unbounded) and slides a moved child from its old place to its new one.
    /// </summary>
    public class AnimationWrapPanel : Panel
    {
        private int timeSpeed = 200;
        private Dictionary<UIElement, Point> places = new Dictionary<UIElement, Point>();

        #region Layout

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            return Place(availableSize.Width, false);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Place(finalSize.Width, true);
            return finalSize;
        }

        /// <summary>
        /// Walks the visible children row by row and returns the size they take; when arrange is
        /// set, each child is also put in its place.
        /// </summary>
        private Size Place(double width, bool arrange)
        {
            Point position = new Point(0, 0);
            double rowHeight = 0;
            double usedWidth = 0;
            foreach (UIElement child in Children)
            {
                if (child.Visibility == Visibility.Collapsed)
                {
                    continue;
                }
                Size size = child.DesiredSize;
                if (position.X > 0 && position.X + size.Width > width)
                {
                    position = new Point(0, position.Y + rowHeight);
                    rowHeight = 0;
                }
                if (arrange)
                {
                    child.Arrange(new Rect(position.X, position.Y, size.Width, size.Height));
                    Slide(child, position);
                }
                position.X += size.Width;
                rowHeight = Math.Max(rowHeight, size.Height);
                usedWidth = Math.Max(usedWidth, position.X);
            }
            return new Size(usedWidth, position.Y + rowHeight);
        }

        #endregion

        #region Animations

        private void Slide(UIElement child, Point place)
        {
            Point oldPlace;
            bool moved = places.TryGetValue(child, out oldPlace) && (oldPlace.X != place.X || oldPlace.Y != place.Y);
            places[child] = place;
            if (!moved)
            {
                return;
            }

            // The child starts drawn at its old place and moves to the new one.
            TranslateTransform moveTransform = new TranslateTransform();
            moveTransform.X = oldPlace.X - place.X;
            moveTransform.Y = oldPlace.Y - place.Y;
            child.RenderTransform = moveTransform;

            Storyboard storyboard = new Storyboard();
            foreach (string property in new string[] { "X", "Y" })
            {
                DoubleAnimation animation = new DoubleAnimation();
                animation.To = 0;
                animation.Duration = new Duration(TimeSpan.FromMilliseconds(timeSpeed));
                storyboard.Children.Add(animation);
                Storyboard.SetTarget(animation, child);
                Storyboard.SetTargetProperty(animation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform." + property + ")"));
            }
            storyboard.Begin();
        }

        #endregion
    }
}
