/// <summary>
/// An empty generic class limited to reference types, with no members.
/// </summary>
public class WeakReference<T> where T : class {
    
}
