/*
 * Lists the calibration kinds that decide how the factor is written to the test meter. Each kind
 * shows a localized name through its Display attribute.
 */
using System.ComponentModel.DataAnnotations;
using CalibrateInstrument.Lang;

namespace CalibrateInstrument.Models;

internal enum CorrectionType
{
    [Display(Name = nameof(Resources.OnePointCal), ResourceType = typeof(Resources))]
    Simple,

    [Display(Name = nameof(Resources.MultiPointCal), ResourceType = typeof(Resources))]
    Normal,

    [Display(Name = nameof(Resources.CompositeCal), ResourceType = typeof(Resources))]
    Composite,

    /// <summary>
    /// Test is left out of MainWindowViewModel.CorrectionTypes, so it is never offered there.
    /// </summary>
    [Display(Name = nameof(Resources.CheckMode), ResourceType = typeof(Resources))]
    Test
}
