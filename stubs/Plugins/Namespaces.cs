// PureMVC: Main.cs only `using`s two of its namespaces and uses nothing in them, so they stand here empty.
namespace PureMVC.Core {} namespace PureMVC.Patterns {}
