/*
 * Declares InUi, a public class with no fields or methods.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;

public class InUi
{
}
