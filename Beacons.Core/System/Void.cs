namespace System
{
    // The result type of a TaskCompletionSource that carries no value
    public struct Void
    {
    }
}
