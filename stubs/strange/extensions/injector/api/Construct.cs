// Stand-in for StrangeIoC's [Construct] attribute (not the library): the constructor the injector calls.
using System;

[AttributeUsage(AttributeTargets.Constructor)]
public class Construct : Attribute
{
}
