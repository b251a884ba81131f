/*
 * Emits a new empty string list through Out on each call, so no two receivers share the same list.
 */
using System;
using System.Collections.Generic;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PrepareNewFileContent
    {
        public void In()
        {
            Out.Invoke(new List<string>());
        }

        #region Events

        public event Action<List<string>> Out;
        #endregion Events
    }
}
