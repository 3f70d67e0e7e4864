/// <summary>
/// Abstract generic base joining JellySingletonHolder&lt;T,K&gt; with IInitializable, constraining
/// K to JellySingletonHolder&lt;T,K&gt;.
/// </summary>
public abstract class JellySingleton<T, K> : JellySingletonHolder<T, K>, IInitializable where K : JellySingletonHolder<T,K> {}
