/*
 * Lists the colour card sets that rows can be built from. Sets with a Display attribute show a
 * localized name.
 */
using System.ComponentModel.DataAnnotations;
using CalibrateInstrument.Lang;

namespace CalibrateInstrument.Models;

internal enum CardsType
{
    /// <summary>
    /// WRGB and WCMY have no Display attribute, so they show their plain names.
    /// </summary>
    WRGB,
    WCMY,

    [Display(Name = nameof(Resources.NineColors), ResourceType = typeof(Resources))]
    Nine,

    [Display(Name = nameof(Resources.ThirtyTwoColors), ResourceType = typeof(Resources))]
    ThirtyTwo,

    [Display(Name = nameof(Resources.ThirtyTwoStepGreyColors), ResourceType = typeof(Resources))]
    GrayScales,

    [Display(Name = nameof(Resources.CustomColors), ResourceType = typeof(Resources))]
    Custom
}
