/*
 * An empty strange View that declares no members of its own.
 */
using strange.extensions.mediation.impl;

public class InitView : View
{
}
