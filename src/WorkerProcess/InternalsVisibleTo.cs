// The test assembly (tests/, Valrotro.Dam.Tests) reaches the worker's internal classes, such as the
// target layer's sub commands, as the worker itself does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Valrotro.Dam.Tests")]
