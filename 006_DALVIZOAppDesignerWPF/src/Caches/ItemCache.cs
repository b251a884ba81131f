/*
 * Holds one IItem. Setting Value to a different reference stores it and raises ValueChangedOut,
 * while Configure ignores its argument and raises InstanceOut with the cache itself.
 */
using System;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Caches
{
    public class ItemCache : IConfigure
    {
        private IItem _Value;

        public IItem Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    this.ValueChangedOut(_Value);
                }
            }
        }

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscriber does nothing
        /// instead of throwing.
        /// </summary>
        public event Action<ItemCache> InstanceOut = new Action<ItemCache>(a => { });
        public event Action<IItem> ValueChangedOut = new Action<IItem>(a => { });

        public ItemCache()
        {
            _Value = null;
        }

        public void Configure(Object arg)
        {
            this.InstanceOut(this);
        }
    }
}
