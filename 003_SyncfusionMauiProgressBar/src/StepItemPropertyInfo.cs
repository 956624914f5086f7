using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// Pairs a <see cref="StepProgressBarItem"/> property with the source object property mapped to it.
    /// </summary>
    internal class StepItemPropertyInfo
    {
        internal StepItemPropertyInfo(IPropertyAccessor stepItemInfo, IPropertyAccessor objectInfo)
        {
            StepItemInfo = stepItemInfo;
            ObjectInfo = objectInfo;
        }

        /// <summary>
        /// Gets the accessor of the step item property.
        /// </summary>
        internal IPropertyAccessor StepItemInfo { get; }

        /// <summary>
        /// Gets the accessor of the source object property.
        /// </summary>
        internal IPropertyAccessor ObjectInfo { get; }
    }
}
