using System.Windows;
using System.Windows.Controls;
using Telvibex.Common.Wpf.Behaviors;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Language.Properties;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Ui.ViewModels;
using VelvaTra.Tank.Ui.ViewModels.Statisch;

namespace VelvaTra.Tank.Ui.Views.Statisch
{
}
