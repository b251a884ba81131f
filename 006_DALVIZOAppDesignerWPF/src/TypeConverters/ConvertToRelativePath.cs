using System;
using System.IO;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    /// <summary>
    /// Makes a full folder path relative to the folder of the design file, the base that
    /// SendAsString resolves the settings' folders against. Without a file name the path stays as
    /// it is.
    /// </summary>
    public class ConvertToRelativePath
    {
        public event Action<string> Out;

        public void In(string path)
        {
            var basePath = string.IsNullOrEmpty(AppDefinition.Instance.File.Name) ? string.Empty : Path.GetDirectoryName(AppDefinition.Instance.File.Name);

            Out(PathEx.GetRelativePath(basePath, path));
        }
    }
}
