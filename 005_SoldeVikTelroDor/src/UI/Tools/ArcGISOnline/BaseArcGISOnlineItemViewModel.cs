/*
 * Acts as the bindable base for portal item entries: subclasses supply GetUnuqueID and IsEnabled,
 * while the base holds display text, extent, tags and thumbnail data raised through SetProperty.
 * The constructor's commands route clicks to the virtual OnClick and OnFavoriteClick, and route
 * tag clicks to SearchByTag, which forwards the tag to a caller-set SearchByTagAction. IsFavorite
 * keeps no flag of its own; each read and write goes through a new FavoriteContainer, and turning
 * it on copies the current fields into a FavoriteItem keyed by GetUnuqueID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{

    public abstract class BaseArcGISOnlineItemViewModel 
        : ViewModels.BaseViewModel
    {
        public BaseArcGISOnlineItemViewModel()
        {
            ClickCommand = new RelayCommand2(x => OnClick());
            TagClickCommand = new RelayCommand2(x => SearchByTag(x));
            FavoriteCommand = new RelayCommand2(x => OnFavoriteClick());
        }
        
        private string _name;
        public string Name 
        { 
            get => _name; 
            set { SetProperty(ref _name , value); } 
        }

        private string _caption;
        public string Caption 
        { 
            get => _caption; 
            set { SetProperty(ref _caption, value); } 
        }

        private string _category;
        public string Category 
        { 
            get => _category; 
            set { SetProperty(ref _category, value); } 
        }

        private string _description;
        public string Description
        { 
            get => _description;
            set { SetProperty(ref _description, value); } 
        }

        private string _summary;
        public string Summary 
        { 
            get => _summary;
            set { SetProperty(ref _summary, value); } 
        }

        /// <summary>
        /// Built from Category, so "Map" gives "Map.png" and a null Category gives ".png".
        /// </summary>
        public string Icon => $"{Category}.png";

        public string Token { get; set; }

        public int Type { get; set; }

        private string _thumbnailPathBase;
        public string ThumbnailPathBase
        {
            get => _thumbnailPathBase;
            // ThumbnailPath is notified here as well, because that computed property has no
            // backing field of its own.
            set
            {
                _thumbnailPathBase = value;
                OnPropertyChanged(() => ThumbnailPath);
                OnPropertyChanged(() => ThumbnailPathBase);
            }
        }

        /// <summary>
        /// With base "t.png" and Token "abc" this yields "t.png?token=abc"; a null or empty token
        /// returns the base unchanged.
        /// </summary>
        public string ThumbnailPath => String.IsNullOrEmpty(Token) ? _thumbnailPathBase :
            $"{_thumbnailPathBase}?token={Token}";

        /// <summary>
        /// Each read constructs a fresh FavoriteContainer and asks it about this view model, so the
        /// value comes from the container rather than from a cached field.
        /// </summary>
        public bool IsFavorite
        {
            get => new FavoriteContainer().Contains(this);
            set
            {
                // Returning early when the value is unchanged avoids calling Add or Remove again
                // and avoids raising a notice.
                if (IsFavorite == value)
                    return;
                if (value)
                {
                    // The entry is a snapshot that includes the tokenized ThumbnailPath and a
                    // copied tag array, so later edits to this view model do not change the stored
                    // item.
                    var f = new FavoriteItem();
                    f.PortalUrl = PortalItemSearch.GetCurrentSelectionText();
                    f.Guid = GetUnuqueID();
                    f.Name = Name;
                    f.Caption = Caption;
                    f.Description = Description;
                    f.Summary = Summary;
                    f.ThumbnailPath = ThumbnailPath;
                    f.Tags = Tags.ToArray();
                    f.PortalItemType = Type;
                    f.XMin = XMin;
                    f.XMax = XMax;
                    f.YMin = YMin;
                    f.YMax = YMax;
                    new FavoriteContainer().Add(f);
                }
                else
                    new FavoriteContainer().Remove(GetUnuqueID());
                OnPropertyChanged(() => IsFavorite);
            }
        }
        public ICommand FavoriteCommand { get; }
        public virtual void OnFavoriteClick()
        {
        }

        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }

        #region Tags
        private IEnumerable<string> _tags = Enumerable.Empty<string>();
        public IEnumerable<string> Tags
        {
            // A null assignment is tolerated because the getter substitutes an empty sequence, so
            // Tags.ToArray in IsFavorite never receives null.
            get => _tags ?? Enumerable.Empty<string>();
            set { SetProperty(ref _tags, value); }
        }

        public Action<string> SearchByTagAction { get; set; }

        public ICommand TagClickCommand { get; }
        /// <summary>
        /// A non-string parameter reaches the action as null, and when no action is set the click
        /// does nothing.
        /// </summary>
        public void SearchByTag(object parameter)
        {
            if (SearchByTagAction == null)
                return;
            SearchByTagAction(parameter as string);
        }

        #endregion

        public bool CanBeRecent = true;

        public ICommand ClickCommand { get; }
        public virtual void OnClick() { }

        public abstract string GetUnuqueID();

        public abstract bool IsEnabled { get; }

        private bool _isItemSelected;
        public bool IsItemSelected
        {
            get => _isItemSelected;
            set => SetProperty(ref _isItemSelected, value);
        }
    }
}
