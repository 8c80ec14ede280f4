using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel.DataAnnotations;
using CalibrateInstrument.Common;
using CalibrateInstrument.Lang;
using CalibrateInstrument.Models;
using LuminanceMeter.CS500;
using MsBox.Avalonia;
using LuminanceMeter.CA;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.Models;
using MsBox.Avalonia.ViewModels;
using SerialPortHelper;
using MessageBox = MsBox.Avalonia.MessageBoxManager;

namespace CalibrateInstrument.ViewModels;

/// <summary>
/// Only three run states; Stop is 0 and so is the default value.
/// </summary>
internal enum CollectionState
{
    Stop,
    Pause,
    Running
}

/// <summary>
/// Default is pinned to 0, so CH0 is 1 and CH4 is 5; a channel number is never its enum value.
/// </summary>
internal enum CalibChannel
{
    [Display(Name = nameof(Resources.Default), ResourceType = typeof(Resources))]

    Default = 0,
    CH0,
    CH1,
    CH2,
    CH3,
    CH4
}
