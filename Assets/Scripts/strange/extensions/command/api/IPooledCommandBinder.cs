using strange.extensions.pool.impl;

namespace strange.extensions.command.api
{
/// A binder that pools instantiated command Instances, rather than create new ones on demand.
public interface IPooledCommandBinder
    {

        /// <summary>
        /// One pool per type T; usePooling switches pooled reuse on or off.
        /// </summary>
        Pool<T> GetPool<T>();

		/// Indicate whether to use Commands in a pooled way.
		bool usePooling { get; set;}

    }
}
