using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Mars.Tests")]
