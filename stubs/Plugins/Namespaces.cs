namespace PureMVC.Core {} namespace PureMVC.Patterns {} namespace Uniwebview.Demo {} namespace DALDAREX {} namespace LotusFight {} namespace LotusFight.Data {}
