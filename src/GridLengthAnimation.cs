/*
 * Animates a GridLength, such as a grid row or column size, between the From and To dependency
 * properties. WPF calls GetCurrentValue on each tick with the clock's progress. The result is
 * always a star-sized length, whatever units From and To carry.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace _2DTDMScheduler
{
    class GridLengthAnimation : AnimationTimeline
    {
        public static readonly DependencyProperty FromProperty;
        public static readonly DependencyProperty ToProperty;

        /// <summary>
        /// Registers From and To once for the type, both typed as GridLength and given no metadata.
        /// </summary>
        static GridLengthAnimation()
        {
            FromProperty = DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation));
            ToProperty = DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation));
        }
        public override Type TargetPropertyType
        {
            get { return typeof(GridLength); }
        }

        /// <summary>
        /// Freezable copying goes through this, so each copy starts as a fresh GridLengthAnimation.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new GridLengthAnimation();
        }

        /// <summary>
        /// Gets or sets the From property.
        /// </summary>
        public GridLength From
        {
            get { return (GridLength)GetValue(GridLengthAnimation.FromProperty); }
            set { SetValue(GridLengthAnimation.FromProperty, value); }
        }

        /// <summary>
        /// Gets or sets the To property.
        /// </summary>
        public GridLength To
        {
            get { return (GridLength)GetValue(GridLengthAnimation.ToProperty); }
            set { SetValue(GridLengthAnimation.ToProperty, value); }
        }

        /// <summary>
        /// Interpolates linearly between From.Value and To.Value, and both branches give the same
        /// line. Example: From 1, To 3 and progress 0.25 give 1.5*.
        /// </summary>
        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            double fromVal = From.Value;
            double toVal = To.Value;

            if (fromVal > toVal)
            {
                return new GridLength(
                    (1 - animationClock.CurrentProgress.Value) * (fromVal - toVal) + toVal,
                    GridUnitType.Star);
            }
            else
            {
                return new GridLength(animationClock.CurrentProgress.Value * (toVal - fromVal) + fromVal, GridUnitType.Star);
            }
        }

    }
}
