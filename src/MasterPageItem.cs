/*
 * One entry of the side menu, holding a title, icon, target page type, text color and font style.
 * Each of these setters raises PropertyChanged with its property's name, even when the value is
 * unchanged, so a bound view redraws when the entry is restyled. PageType is a plain auto-property
 * and raises no notification.
 */
using System;
using System.ComponentModel;

using Xamarin.Forms;

namespace WeborderBaseNew
{
    public class MasterPageItem : INotifyPropertyChanged
    {
        private string _title;
        private string _iconSource;
        private Type _targetType;
        private Color _textColor;
        private FontAttributes _fontAttribute;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public string IconSource
        {
            get { return _iconSource; }
            set
            {
                _iconSource = value;
                NotifyPropertyChanged("IconSource");
            }
        }

        public Type TargetType
        {
            get { return _targetType; }
            set
            {
                _targetType = value;
                NotifyPropertyChanged("TargetType");
            }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                _textColor = value;
                NotifyPropertyChanged("TextColor");
            }
        }

        public FontAttributes FontAttribute
        {
            get { return _fontAttribute; }
            set
            {
                _fontAttribute = value;
                NotifyPropertyChanged("FontAttribute");
            }
        }
        public PageTypeIdentifier PageType { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is copied to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a null invocation. The name passed
        /// must match the property name exactly, or bindings ignore it.
        /// </summary>
        protected void NotifyPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
