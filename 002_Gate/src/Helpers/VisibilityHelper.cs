/*
 * Observable UI state shared through bindings: the last fingerprint message, layout direction,
 * split-view pane state and a loading indicator. Several setters also set a second property. Flow
 * direction sets Angle, display mode may close the pane, and loading visibility sets Opacity. Each
 * setter raises PropertyChanged for its own property, and each derived property raises its own
 * through its setter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Gate.Models;
using MahApps.Metro.Controls;
using System.Windows;

namespace Gate.Helpers
{
    public class VisibilityHelper : ObservableObject
    {
        private SocketDataModel fingerprint;
        public SocketDataModel Fingerprint
        {
            get => fingerprint;
            set
            {
                fingerprint = value;
                OnPropertyChanged(nameof(Fingerprint));
            }
        }
        private FlowDirection flowDirection { get; set; }

        public FlowDirection FlowDirection
        {
            get => flowDirection;
            set
            {
                flowDirection = value;
                // Right-to-left sets Angle to 180, and left-to-right sets it to 0.
                Angle = flowDirection == FlowDirection.LeftToRight ? 0 : 180;
                OnPropertyChanged(nameof(FlowDirection));
            }
        }
        private bool isPaneOpen;
        public bool IsPaneOpen
        {
            get => isPaneOpen;
            set
            {
                isPaneOpen = value;
                OnPropertyChanged(nameof(IsPaneOpen));
            }
        }
        SplitViewDisplayMode displayMode { get; set; } = SplitViewDisplayMode.Inline;
        public SplitViewDisplayMode DisplayMode
        {
            get => displayMode;
            set
            {
                displayMode = value;
                // The pane stays open only in CompactInline mode and only if it was already open;
                // any other mode closes it.
                IsPaneOpen = (displayMode == SplitViewDisplayMode.CompactInline) && IsPaneOpen;
                OnPropertyChanged(nameof(DisplayMode));
            }
        }
        Visibility showloading = Visibility.Hidden;
        public Visibility Showloading
        {
            get => showloading;
            set
            {
                // Unchanged values are skipped, so Opacity and notifications change only on a real
                // switch.
                if (value != showloading)
                {
                    showloading = value;
                    // Any visibility other than Hidden, including Collapsed, dims Opacity to 0.75.
                    Opacity = showloading == Visibility.Hidden ? 1 : 0.75;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }
        double opacity = 1;
        public double Opacity
        {
            get => opacity;
            set
            {
                opacity = value;
                OnPropertyChanged(nameof(Opacity));
            }
        }
        double angle = 0;
        public double Angle
        {
            get => angle;
            set
            {
                angle = value;
                OnPropertyChanged(nameof(Angle));
            }
        }
    }
}
