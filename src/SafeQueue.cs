using System.Collections.Generic;

/// <summary>
/// A queue that the network thread fills and the main thread empties; every call takes the lock.
/// </summary>
public class SafeQueue<T> {
    private readonly Queue<T> _queue = new Queue<T>();
    private readonly object _lock = new object();

    public int Count {
        get { lock (_lock) { return _queue.Count; } }
    }

    public bool IsEmpty {
        get { lock (_lock) { return _queue.Count == 0; } }
    }

    public void Enqueue(T item) {
        lock (_lock) {
            _queue.Enqueue(item);
        }
    }

    /// <summary>
    /// Returns the default value when the queue is empty.
    /// </summary>
    public T Dequeue() {
        lock (_lock) {
            return _queue.Count > 0 ? _queue.Dequeue() : default(T);
        }
    }

    public void Clear() {
        lock (_lock) {
            _queue.Clear();
        }
    }
}
