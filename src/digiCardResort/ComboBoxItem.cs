/*
 * Pairs display text with a typed value, and ToString returns the text so that list controls show
 * it.
 */
namespace digiCardResort
{
  class ComboBoxItem<T>
  {
    public ComboBoxItem(string text, T value)
    {
      Text = text;
      Value = value;
    }

    public string Text { get; set; }
    public T Value { get; set; }

    public override string ToString()
    {
      return Text;
    }
  }
}
