using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.EyeDropper
{
    public sealed class EyeDropperViewModel : BaseViewModel, IDisposable
    {
        private const int _helpId = 16710;
        private Internal.ScreenColorPicker _tool;
        private System.Windows.Media.Color _color;
        private ICommand _selectCommand;
        private ICommand _editCommand;
        private ICommand _saveCommand;
        private bool _isDisposed = false;

        public event EventHandler RequestSelectColor;

        public event EventHandler<System.Windows.Media.Color> RequestEditColor;

        public event EventHandler<System.Windows.Media.Color> RequestSaveColor;

        public event EventHandler RequestHelp;
        

        public EyeDropperViewModel(Internal.ScreenColorPicker tool)
        {
            this._tool = tool;

            Internal.ColorEventSubscriber.Subscribe(this._tool, this.OnColorChanged);
            Internal.ColorEventAttacher.Attach(this._tool, this.OnColorChanged);
        }


        /// <summary>
        /// Gets the tool managed by this view-model.
        /// </summary>
        public Internal.ScreenColorPicker Tool
        {
            get { return _tool; }
        }


        /// <summary>
        /// Gets or sets the RGBA color.
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get { return _color; }
            set
            {
                this.SetProperty(ref _color, value, "");
            }
        }


        public ICommand SelectCommand
        {
            get
            {
                if (_selectCommand == null)
                {
                    _selectCommand = new RelayCommand(_ =>
                    {
                        EventHandler handler = RequestSelectColor;
                        if (handler == null) { return; }
                        Internal.InstanceHolder3567.Invoke(handler, this, System.EventArgs.Empty);
                    }, _ => !Internal.ToolActivityQuery.IsActive(_tool));
                }
                return _selectCommand;
            }
        }


        public ICommand EditCommand
        {
            get
            {
                if (_editCommand == null)
                {
                    _editCommand = new RelayCommand(_ =>
                    {
                        EventHandler<System.Windows.Media.Color> handler = RequestEditColor;
                        if (handler == null) { return; }
                        Internal.TypedEventRaiser.Raise(handler, this, Internal.ColorEventArgsFactory.Create(this));
                    }, _ => !Internal.ToolActivityQuery.IsActive(_tool));
                }
                return _editCommand;
            }
        }


        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand(_ =>
                    {
                        EventHandler<System.Windows.Media.Color> handler = RequestSaveColor;
                        if (handler == null) { return; }
                        Internal.TypedEventRaiser.Raise(handler, this, Internal.ColorEventArgsFactory.Create(this));
                    }, _ => true);
                }
                return _saveCommand;
            }
        }


        public int HelpId
        {
            get { return _helpId; }
        }


        public void ShowHelp()
        {
            EventHandler handler = RequestHelp;
            if (handler != null)
                Internal.InstanceHolder3567.Invoke(handler, this, System.EventArgs.Empty);
            Internal.SingletonHolder1125.Invoke(Internal.SingletonHolder1115.GetInstance(), null, Internal.HelpEventArgsFactory.Create(this));
        }


        private void OnColorChanged(object sender, System.Drawing.Color newColor)
        {
            Internal.ColorPickerUpdater.Update(this, System.Windows.Media.Color.FromArgb(
                Internal.InstanceHolder2617.Get(ref newColor),
                Internal.ByteClamp.Clamp(Internal.InstanceHolder2627.Get(ref newColor)),
                Internal.ByteClamp.Clamp(Internal.InstanceHolder2637.Get(ref newColor)),
                Internal.ByteClamp.Clamp(Internal.InstanceHolder2647.Get(ref newColor))));
        }


        private static byte GetColor(byte colorComponent)
        {
            return (colorComponent <= 255 / 2 || colorComponent >= 255) ? colorComponent : (byte)(colorComponent + 1);
        }


        public void Dispose()
        {
            if (_isDisposed)
                return;

            Internal.ColorEventRemover.Remove(_tool, this.OnColorChanged);
            Internal.ColorEventDetacher.Detach(_tool, this.OnColorChanged);
            _isDisposed = true;
        }
    }
}
