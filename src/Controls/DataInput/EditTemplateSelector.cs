/*
 * Chooses the data template for an editable item by looking up a resource named after its Type
 * plus "Template". For example, Type "margin" looks up "marginTemplate".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using ThemeGenerator.Code;

namespace ThemeGenerator.Controls.DataInput {
    public class EditTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {

            IEditable editItem = (IEditable)item;
            ContentPresenter presenter = (ContentPresenter)container;
            // FindResource searches up from the presenter and throws when no resource has that
            // key.
            return presenter.FindResource(editItem.Type + "Template") as DataTemplate;
        }
    }
}
