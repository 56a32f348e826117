using System.Reflection;
using System.Runtime.CompilerServices;
[assembly:AssemblyCompany("Talnolia Software Ltd.,")]
[assembly:AssemblyProduct("Talnolia")]
[assembly:AssemblyCopyright("Copyright (C) 2003-2011 Talnolia Software Ltd.,")]
[assembly:AssemblyFileVersion("2.0.0.0")]
[assembly:AssemblyVersion("2.0.0.0")]
