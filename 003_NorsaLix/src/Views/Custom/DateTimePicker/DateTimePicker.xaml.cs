/*
 * Keeps a bindable DateTime in two-way sync with a date picker and a time picker. Setting DateTime
 * pushes its calendar date and its hour and minute into the pickers. Editing either picker
 * rebuilds DateTime from both pickers, with seconds set to zero. Each picker handler first
 * compares the picker's value with the value derived from DateTime, so values echoed back into the
 * pickers do not trigger another rebuild.
 */
namespace NorsaLix.Views.Custom.DateTimePicker;

public partial class DateTimePicker : ContentView
{
	public static readonly BindableProperty DateTimeProperty = BindableProperty.Create(nameof(DateTime), typeof(DateTime), typeof(DateTimePicker), null, BindingMode.TwoWay, propertyChanged: DateTimePropertyChanged);
	public DateTime DateTime
	{
		get => (DateTime)GetValue(DateTimeProperty);
		set => SetValue(DateTimeProperty, value);
	}

	private static void DateTimePropertyChanged(BindableObject bindable, object? _, object? __)
	{
		((DateTimePicker)bindable).UpdateDateAndTime();
	}

    public DateTimePicker()
	{
		InitializeComponent();

		datePicker.PropertyChanged += (_, e) =>
		{
			if (e.PropertyName == DatePicker.DateProperty.PropertyName)
			{
				// A rebuild happens only when the picker disagrees with the date already held, so
				// the echo from UpdateDateAndTime does not write DateTime back again.
				if(datePicker.Date != GetDateFromDateTime())
                {
					UpdateDateTime();
				}
			}
		};

        timePicker.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == TimePicker.TimeProperty.PropertyName)
            {
                if (timePicker.Time != GetTimeFromDateTime())
                {
					UpdateDateTime();
                }
            }
        };
    }
    private void UpdateDateAndTime()
    {
        datePicker.Date = GetDateFromDateTime();
        timePicker.Time = GetTimeFromDateTime();
    }

    DateTime GetDateFromDateTime()
    {
        return new DateTime(DateTime.Year, DateTime.Month, DateTime.Day);
    }
    TimeSpan GetTimeFromDateTime()
    {
        // Seconds and smaller units are dropped, so 14:35:50 gives 14:35, matching the zero
        // seconds UpdateDateTime writes.
        return TimeSpan.FromHours(DateTime.Hour) + TimeSpan.FromMinutes(DateTime.Minute);
    }

    void UpdateDateTime()
	{
		// Combines the date from one picker with the time from the other. Setting DateTime fires
		// DateTimePropertyChanged, which writes equal values back into the pickers, where the
		// comparisons stop the loop.
		DateTime = new DateTime(datePicker.Date.Value.Year, datePicker.Date.Value.Month, datePicker.Date.Value.Day, timePicker.Time.Value.Hours, timePicker.Time.Value.Minutes, 0);
	}
}
