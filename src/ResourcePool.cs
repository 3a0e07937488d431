using System;
using System.Threading;

internal sealed class ResourcePool
{
	/// <summary>
	/// Starts A_1 worker threads named after A_3; A_2 (the thread priority) is not used.
	/// </summary>
	public ResourcePool(int A_1, int A_2, string A_3)
	{
		this.name = A_3;
		this.threadCount = A_1;
		this.items = new ResourcePool.PoolItem[A_1];
		for (int i = 0; i < A_1; i++)
		{
			ResourcePool.PoolItem poolItem = new ResourcePool.PoolItem(this, i, A_3 + "-" + i);
			poolItem.Start();
			this.items[i] = poolItem;
		}
		this.count = A_1;
	}

	public int GetCapacity()
	{
		return this.items.Length;
	}

	public bool TrySubmit(IFlushable A_1, object A_2)
	{
		return this.TrySubmit(A_1, A_2, false, false);
	}

	public bool TrySubmit(IFlushable A_1, object A_2, bool A_3)
	{
		return this.TrySubmit(A_1, A_2, A_3, false);
	}

	/// <summary>
	/// A_3 makes the call non-blocking, so it returns false at once when no item is free. A_4 is
	/// passed to the item as its flush flag.
	/// </summary>
	public bool TrySubmit(IFlushable A_1, object A_2, bool A_3, bool A_4)
	{
		ResourcePool.PoolItem poolItem = this.TakeItem(A_3);
		bool result;
		if (poolItem == null)
		{
			result = false;
		}
		else
		{
			poolItem.Start(A_1, A_2, A_4);
			result = true;
		}
		return result;
	}

	public void RethrowPending()
	{
		// The first error takes priority. Both errors stay set until ClearPending runs.
		if (this.firstError != null)
		{
			throw this.firstError;
		}
		if (this.secondError != null)
		{
			throw this.secondError;
		}
	}

	public void ClearPending()
	{
		this.firstError = null;
		this.secondError = null;
	}

	private void ReturnItem(ResourcePool.PoolItem A_1)
	{
		lock (this.items)
		{
			this.items[this.count] = A_1;
			this.count++;
			// Waiters only sleep while count is 0, so they are woken when the pool goes from
			// empty to one item; all of them, as more items may come back before the first runs.
			if (this.count == 1)
			{
				Monitor.PulseAll(this.items);
			}
		}
	}

	private ResourcePool.PoolItem TakeItem(bool A_1)
	{
		ResourcePool.PoolItem result;
		lock (this.items)
		{
			if (A_1)
			{
				if (this.count == 0)
				{
					return null;
				}
			}
			else
			{
				// Items are taken last-in first-out. An exception while waiting gives null rather
				// than propagating.
				while (this.count == 0)
				{
					try
					{
						Monitor.Wait(this.items);
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
			result = this.items[--this.count];
		}
		return result;
	}

	private ResourcePool.PoolItem[] items;

	private int count;

	private string name;

	private int threadCount;

	private volatile Exception firstError;

	private volatile Exception secondError;

	internal sealed class PoolItem : ByteConverter.Worker
	{
		public PoolItem(ResourcePool A_1, int A_2, string A_3) : base(A_3)
		{
			this.owner = A_1;
		}

		/// <summary>
		/// Hands the item a target to run; once it has run, A_2 (where not null) is pulsed, all
		/// its waiters where A_3 is set.
		/// </summary>
		public void Start(IFlushable A_1, object A_2, bool A_3)
		{
			lock (this)
			{
				this.target = A_1;
				this.state = A_2;
				this.flush = A_3;
				Monitor.Pulse(this);
			}
		}

		protected override void Run()
		{
			for (;;)
			{
				IFlushable current;
				lock (this)
				{
					while (this.target == null)
					{
						Monitor.Wait(this);
					}
					current = this.target;
				}
				try
				{
					current.Flush();
				}
				catch (Exception ex)
				{
					// Fatal errors are kept apart from the target's ordinary failures.
					if (ex is OutOfMemoryException || ex is StackOverflowException)
					{
						this.owner.secondError = ex;
					}
					else
					{
						this.owner.firstError = ex;
					}
				}
				object notify = this.state;
				if (notify != null)
				{
					lock (notify)
					{
						if (this.flush)
						{
							Monitor.PulseAll(notify);
						}
						else
						{
							Monitor.Pulse(notify);
						}
					}
				}
				lock (this)
				{
					this.target = null;
					this.state = null;
				}
				this.owner.ReturnItem(this);
			}
		}

		private ResourcePool owner;

		private IFlushable target;

		private object state;

		private bool flush;
	}
}
