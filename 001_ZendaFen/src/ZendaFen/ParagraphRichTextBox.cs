using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace App.Options
{
  /// <summary>
  /// Элемент управления на основании RichTextBox, отображающий набор абзацев из свойства <see cref="Paragraphs"/>.
  /// </summary>
  public sealed class ParagraphRichTextBox : RichTextBox
  {
    /// <summary>
    /// Конструктор элем. управл. <see cref="ParagraphRichTextBox"/>
    /// </summary>
    public ParagraphRichTextBox()
    {
    }

    /// <summary>
    /// Свойство зависимости для набора абзацев.
    /// </summary>
    public static readonly DependencyProperty ParagraphsProperty = DependencyProperty.Register(StringTable.qp(-1287356389), typeof(IEnumerable<Paragraph>), typeof(ParagraphRichTextBox), new FrameworkPropertyMetadata(null, OnParagraphsChanged));

    /// <summary>
    /// Свойство, на основании <see cref="ParagraphsProperty"/>.
    /// </summary>
    public IEnumerable<Paragraph> Paragraphs
    {
      get
      {
        IEnumerable<Paragraph> value = (IEnumerable<Paragraph>)GetValue(ParagraphsProperty);
        return value;
      }
      set
      {
        SetValue(ParagraphsProperty, value);
      }
    }

    /// <summary>
    /// Заполняет документ RichTextBox новыми абзацами.
    /// </summary>
    public static void OnParagraphsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // The property is registered only for ParagraphRichTextBox, so d is always a RichTextBox
      // here.
      RichTextBox richTextBox = (RichTextBox)d;

      // В случае если документа нет, то создается новый документ
      if (richTextBox.Document == null)
      {
        richTextBox.Document = new FlowDocument();
      }

      // Очистка документа от старых абзацев
      richTextBox.Document.Blocks.Clear();
      // The old blocks are cleared first, so a null value or one that is not a paragraph sequence
      // leaves an empty document.
      IEnumerable<Paragraph> paragraphs = e.NewValue as IEnumerable<Paragraph>;
      if (paragraphs == null)
      {
        return;
      }
      // A Paragraph can belong to only one document, so Add throws if a paragraph already sits in
      // another box.
      foreach (Paragraph paragraph in paragraphs)
      {
        // Добавление абзацев в документ
        richTextBox.Document.Blocks.Add(paragraph);
      }
    }
  }
}
