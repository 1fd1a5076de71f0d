/// <summary>
/// The unit of work a thread runs: ThreadPool.assignThreadTo and
/// ApplicationContext.assignThreadTo take it, the pooled thread calls Run.
/// </summary>
public interface IThreadRunnable
{
	/// <summary>
	/// Does the work on the thread it was given to.
	/// </summary>
	void Run();
}
