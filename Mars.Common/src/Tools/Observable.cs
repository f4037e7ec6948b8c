using System;

namespace Mars.Common.Tools
{
	/// <summary>
	/// The few sequence operators the programs use, run synchronously on the caller's thread:
	/// each value passes through every Do in order and then Run's action before the next value;
	/// after the last value the completion actions run, and Run returns.
	/// </summary>
	public static class Observable
	{
		public static IObservable<int> Range(int start, int count)
		{
			return new Source<int>(observer =>
			{
				for(int i = 0; i < count; i++)
					observer.OnNext(start + i);
				observer.OnCompleted();
			});
		}

		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
		{
			return source.Do(onNext, () => { });
		}

		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
		{
			return new Source<T>(observer => source.Subscribe(new Observer<T>(
				x =>
				{
					onNext(x);
					observer.OnNext(x);
				},
				() =>
				{
					onCompleted();
					observer.OnCompleted();
				})));
		}

		public static void Run<T>(this IObservable<T> source, Action<T> onNext)
		{
			source.Subscribe(new Observer<T>(onNext, () => { }));
		}

		private class Source<T> : IObservable<T>, IDisposable
		{
			private readonly Action<IObserver<T>> subscribe;

			public Source(Action<IObserver<T>> subscribe)
			{
				this.subscribe = subscribe;
			}

			public IDisposable Subscribe(IObserver<T> observer)
			{
				subscribe(observer);
				return this;
			}

			public void Dispose()
			{
			}
		}

		private class Observer<T> : IObserver<T>
		{
			private readonly Action<T> onNext;
			private readonly Action onCompleted;

			public Observer(Action<T> onNext, Action onCompleted)
			{
				this.onNext = onNext;
				this.onCompleted = onCompleted;
			}

			public void OnNext(T value)
			{
				onNext(value);
			}

			public void OnError(Exception error)
			{
				throw error;
			}

			public void OnCompleted()
			{
				onCompleted();
			}
		}
	}
}
