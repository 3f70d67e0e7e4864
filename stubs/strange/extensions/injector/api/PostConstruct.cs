// Stand-in for StrangeIoC's [PostConstruct] attribute (not the library): the method runs after injection.
using System;

[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public class PostConstruct : Attribute
{
}
