using System;
using System.Linq;

internal static class ActionRunner
{
	public static EventHandler Changed;

	public static void Execute(string path, Cookie[] items, ItemSet itemSet, bool recursive)
	{
		string text = path;
		Cookie[] array = items;
		ItemSet set = itemSet;
		RefCounter counter = ActionRunner.CreateCounter(text, array);
		if (CommonExtensions.IsNullOrEmpty(array))
		{
			ActionRunner.ExecuteRoot(text, set, counter, recursive);
			return;
		}
		ActionRunner.EnqueueLoads(text, array, set, null, counter);
		if (recursive)
		{
			WorkerPool pool = HookRegistry.HookFour;
			PageWalker[] walkers =
				(from item in array
				 where item.IsFolder
				 select item).Select((Cookie item) => ActionRunner.CreateWalker(text, item.Name, counter, set)).ToArray<PageWalker>();
			pool.DispatchRange(walkers, true);
		}
		ItemListController.Refresh();
	}

	private static void ExecuteRoot(string path, ItemSet set, RefCounter counter, bool recursive)
	{
		ActionRunner.EnqueueLoads(path, new Cookie[1], set, null, counter);
		if (recursive)
		{
			HookRegistry.HookFour.Dispatch(ActionRunner.CreateWalker(path, null, counter, set));
		}
	}

	private static RefCounter CreateCounter(string path, Cookie[] items)
	{
		RuleChecker checker = new RuleChecker();
		checker.Gate = CommonExtensions.IsNullOrEmpty(items) ? path : (items.Length > 1 ? (object)items.Length : items[0].Name + items[0].ValueHeader);
		checker.Persistent = true;
		checker.Released = new EventHandler<EntryEventArgs>((object sender, EntryEventArgs e) => {
			ItemListController.Refresh();
			ActionRunner.Changed?.Invoke(e.Entry.Gate, EventArgs.Empty);
		});
		return checker;
	}

	private static PageWalker CreateWalker(string path, string name, RefCounter counter, ItemSet set)
	{
		PageWalker walker = new PageWalker(path, name);
		walker.PageFetched = delegate(object sender, PairEventArgs e)
		{
			ActionRunner.EnqueueLoads(path, e.Second.Items, set, e.First.session, counter);
		};
		PageWalker walker2 = walker;
		walker2.Completed = delegate(object sender, EventArgs e)
		{
			ItemListController.Refresh();
		};
		return walker2;
	}

	private static void EnqueueLoads(string path, Cookie[] items, ItemSet itemSet, ConfigItem3 session, RefCounter counter)
	{
		string text = path;
		Cookie[] source = items;
		ItemSet set = itemSet;
		ConfigItem3 config = session;
		RefCounter refCounter = counter;
		refCounter.RetainBy(source.Length);
		ConfigLoadTask[] array = source.Select((Cookie item) => {
			ConfigLoadTask task = new ConfigLoadTask(text, item, set);
			task.session = config;
			task.Connection = refCounter;
			ConfigLoadTask task2 = task;
			task2.Completed = delegate(object sender, EventArgs e)
			{
				if (((BaseRequest)sender).IsFailed)
				{
					((BaseRequest)sender).Connection.Gate = null;
				}
			};
			return task;
		}).ToArray<ConfigLoadTask>();
		HookRegistry.HookFour.DispatchRange(array, true);
	}
}
