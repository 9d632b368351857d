/*
 * Splits a command line into named and unnamed arguments. A CommandLineParser is built with a
 * prefix character, names are registered with RegArg, and then Parse walks the string once. A
 * prefix followed by a name starts a named argument; a double-quoted run or any other
 * whitespace-delimited run becomes a value. Registration must come first, because Parse checks the
 * sorted descriptor list to learn whether a name takes the next token as its value. Parsed
 * arguments accumulate in one list in input order, and Get, the indexer and value_or_default
 * search it by ordinal name, or for a null name return the first unnamed value.
 */
using System;
using System.Text;
using System.Collections.Generic;

#region And

using StringComparer = System.StringComparer;

#endregion

namespace fendevio.lib.structure
{
  public
  sealed
  class CommandLineArgument
  {
    /// <summary>
    /// A null Name marks an unnamed value; Value stays null for a named argument that received no
    /// value.
    /// </summary>
    public readonly string Name;
    public string Value;

    internal
    CommandLineArgument(
      string _Name
      )
    {
      Name = _Name;
    }


    internal
    CommandLineArgument(
      string _Name
      , string _Value
      )
    {
      Name = _Name;
      Value = _Value;
    }
  }

  public
  sealed
  class CommandLineParser
  {
    private const ste_err_src_id c_ErrSourceID = ste_err_src_id.CommandLineParser;


    /// <summary>
    /// Префиксный символ аргументов командной строки.
    /// </summary>
    private readonly char m_arg_prefix;


#region class tag_descr
    /// <summary>
    /// A registration record: a name and its flags, of which only WithValue is tested while
    /// parsing.
    /// </summary>
    private
    sealed
    class tag_descr
    {
      public readonly string Name;
      public readonly CommandLineArgumentFlags Flags;

      public
      tag_descr(
        string _Name
        , CommandLineArgumentFlags _Flags
        )
      {
        Name = _Name;
        Flags = _Flags;
      }
    }

    /// <summary>
    /// All four Compare overloads reduce to ordinal comparison of names, which keeps the order
    /// RegArg inserts by the same as the order both lookups search by.
    /// </summary>
    private
    sealed
    class tag_descr_cmp :
      fendevio.lib.structure.IComparer2<tag_descr, string>
    {
      /// <summary>
      /// The comparer holds no state, so one shared instance serves every search.
      /// </summary>
      public
      static
      readonly
      tag_descr_cmp
      Instance = new tag_descr_cmp();


      private
      tag_descr_cmp()
      {
      }

      //
      // Interface IComparer2<tag_descr, string>
      //

      public
      int
      Compare(
        tag_descr
        Descr
        , string
        Name
        )
      {
        return Compare(Descr.Name, Name);
      }

      //
      // Interface IComparer2<string, tag_descr>
      //

      public
      int
      Compare(
        string
        Name
        , tag_descr
        Descr
        )
      {
        return Compare(Name, Descr.Name);
      }

      //
      // Interface IComparer2<tag_descr, tag_descr>
      //

      public
      int
      Compare(
        tag_descr
        Descr1
        , tag_descr
        Descr2
        )
      {
        return Compare(Descr1.Name, Descr2.Name);
      }

      //
      // Interface IComparer2<string, string>
      //

      public
      int
      Compare(
        string
        Name1
        , string
        Name2
        )
      {
        return StringComparer.Ordinal.Compare(Name1, Name2);
      }
    }
#endregion


    /// <summary>
    /// Kept sorted by ordinal name because RegArg inserts each descriptor at the position
    /// LowerSearch returns.
    /// </summary>
    private readonly List<tag_descr> m_descrs = new List<tag_descr>();
    /// <summary>
    /// Holds arguments in input order; Parse only appends, so a second Parse call adds to the
    /// arguments of the first.
    /// </summary>
    private readonly List<CommandLineArgument> m_args = new List<CommandLineArgument>();


    public
    CommandLineParser(char arg_prefix)
    {
      m_arg_prefix = arg_prefix;
    }


    public
    char
    arg_prefix
    {
      get
      {
        return m_arg_prefix;
      }
    }


    public
    List<CommandLineArgument>
    Args
    {
      get
      {
        // Returns the live list, so changes made through it are seen by Get.
        return m_args;
      }
    }


    public
    CommandLineArgument
    Get(
      string Name
      , bool must_exist
      )
    {
      // A null Name looks up the first value given without any argument name.
      if (Name == null)
      {
        // Поиск параметра без имени.

        for (int i = 0, len = m_args.Count; i != len; ++i)
        {
          CommandLineArgument arg = m_args[i];

          if (arg.Name == null)
          {
            // Найден параметр без имени.

            return arg;
          }
        }

        // When nothing matches, must_exist chooses between an error that reports <unnamed> and a
        // null result.
        if (must_exist)
        {
          t_structure_error_record record = new t_structure_error_record(
            ste_err_src_id.CommandLineParser,
            ste_err_msg_id.command_line_parser__argument_not_found_1
            );
          record.push("<unnamed>");

          throw_sys_error.invalid_argument(record, "Name");
        }
      }
      else
      {
        // Поиск параметра с указанным именем.

        for (int i = 0, len = m_args.Count; i != len; ++i)
        {
          CommandLineArgument arg = m_args[i];

          // The match is ordinal and case-sensitive; if a name occurred more than once on the
          // line, the first occurrence is returned.
          if (arg.Name != null && StringComparer.Ordinal.Compare(arg.Name, Name) == 0)
          {
            // Параметр найден.

            return arg;
          }
        }

        if (must_exist)
        {
          t_structure_error_record record = new t_structure_error_record(
            ste_err_src_id.CommandLineParser,
            ste_err_msg_id.command_line_parser__argument_not_found_1
            );
          record.push(Name);

          throw_sys_error.invalid_argument(record, "Name");
        }
      }

      return null;
    }


    public
    CommandLineArgument
    this[string Name]
    {
      get
      {
        // The indexer always requires the argument to exist and raises an error otherwise.
        return Get(Name, true);
      }
    }


    /// <summary>
    /// Возвращает арг. со значением по умолчанию.
    /// </summary>
    /// <param name="Name">имя аргумента переданное в командной строке</param>
    /// <param name="defaultValue">значение по умолчанию</param>
    /// <returns></returns>
    public
    string
    value_or_default(
      string Name
      , string defaultValue
      )
    {
      CommandLineArgument arg = Get(Name, false);

      // The default applies only when the argument is absent; a present argument without a value
      // returns its null Value, not defaultValue.
      return (arg != null ? arg.Value : defaultValue);
    }


    /// <summary>
    /// Register new argument.
    /// </summary>
    public
    CommandLineParser
    RegArg(
      string arg_name
      , CommandLineArgumentFlags arg_flags
      )
    {
      if (arg_name == null)
      {
        throw_sys_error.argument_is_null(
          ste_err_src_id.CommandLineParser,
          "RegArg",
          "arg_name"
          );
      }
      // The same letter-first rules as Parse apply, so a registered name is one Parse can actually
      // read.
      if (!helper__check_arg_name(arg_name))
      {
        // Указанное имя аргумента является некорректным.
        // Окончание операции аддификации.

        t_structure_error_record record = new t_structure_error_record(
          ste_err_src_id.CommandLineParser,
          ste_err_msg_id.command_line_parser__incorrect_arg_name_1
          );
        record.push(arg_name);

        throw_sys_error.invalid_argument(record, "arg_name");
      }


      // Find position for new element.

      SearchResult<int> sr_pos =
        LowerSearch.Exec(
          m_descrs,
          arg_name,
          tag_descr_cmp.Instance
          );

      // A true result means the name is already registered, so a second registration of the same
      // name fails instead of adding a duplicate entry.
      if (sr_pos.result)
      {
        // Указанное имя уже было зарегистрированно ранее.
        // Окончание операции аддификации.

        t_structure_error_record record = new t_structure_error_record(
          ste_err_src_id.CommandLineParser,
          ste_err_msg_id.command_line_parser__mult_reg_arg_1
          );
        record.push(arg_name);

        throw_sys_error.invalid_argument(record, "arg_name");
      }


      // Store new element.

      m_descrs.Insert(
        sr_pos.position,
        new tag_descr(arg_name, arg_flags)
        );


      // Returns the parser so calls can be chained, e.g. p.RegArg("out",
      // CommandLineArgumentFlags.WithValue).RegArg("log", CommandLineArgumentFlags.WithValue).
      return this;
    }


    public
    void
    Parse(
      string command_line
      )
    {
      if (command_line == null)
      {
        throw_sys_error.argument_is_null(
          ste_err_src_id.CommandLineParser,
          "Parse",
          "command_line"
          );
      }


      int pos = 0;
      int end = command_line.Length;

      System.Text.StringBuilder sb = null;

      // Holds a named argument still waiting for its value; it is set only for names registered
      // with WithValue and cleared once a value is installed.
      CommandLineArgument current_arg = null;

      while (pos != end)
      {
        // Пропуск пробелов.

        while (pos != end && helper__is_space(command_line[pos])) { pos += 1; }

        // Trailing whitespace ends parsing without adding anything.
        if (pos == end) { break; }


        if (command_line[pos] == '\"')
        {
          // Кавычеш в начале знчения.

          if (sb != null) { StringUtils.Clear(sb); }

          // On success pos is just past the closing quote, and nothing requires a space after it,
          // so "a"b yields the value a and then b as a separate unnamed value.
          if (!helper__parse_quoted_string(ref sb, command_line, ref pos))
          {
            // Ошибка: в строке передачи аргументов встречена не закрытая кавычка.

            helper__throw_arg_error__bad_quoted_value(current_arg);
          }


          // An empty pair of quotes yields an empty string whether or not the builder already
          // exists.
          string value = (sb != null ? sb.ToString() : string.Empty);


          helper__install_arg_value(ref current_arg, value);


          continue;
        }


        if (command_line[pos] == m_arg_prefix)
        {
          // Возможно, встречено имя аргумента (после которого может следовать значение аргумента).

          pos += 1;

          // A prefix as the very last character counts as an argument with an empty name.
          if (pos == end) { helper__throw_arg_error__cmd_line_contains_arg_with_empty_name(); }


          // A second prefix right after the first is not a name: control falls to the plain-token
          // branch at the second prefix, so with prefix - the token --x becomes the value -x.
          if (command_line[pos] != m_arg_prefix)
          {
            // A name must start with a letter; a following space reports an empty name, anything
            // else such as -1 reports a bad name.
            if (!helper__is_name_char_1(command_line[pos]))
            {
              if (helper__is_space(command_line[pos]))
              {
                // Обнаружено, что в аргументе в качестве имени находится пробел.
                // Так быть не должно.

                helper__throw_arg_error__cmd_line_contains_arg_with_empty_name();
              }

              helper__throw_arg_error__cmd_line_contains_arg_with_incorrect_name();
            }

            // Найдено имя аргумента.

            int current_start = pos;

            pos += 1;
            // The name ends at the first character that is not a letter, digit or underscore,
            // without needing a space, so -out=file reads out and then =file as the next token.
            while (pos != end && helper__is_name_char_2(command_line[pos])) { pos += 1; }

            string name = command_line.Substring(current_start, pos - current_start);

            // Unregistered names are accepted too and behave like names registered without
            // WithValue.
            current_arg = new CommandLineArgument(name);
            m_args.Add(current_arg);


            // Only a WithValue name stays pending for the next token; if another name comes first,
            // the pending one keeps a null Value.
            if (!helper__arg_has_value(current_arg.Name))
            {
              // Параметр без значения.

              current_arg = null;
            }


            continue;
          }

          // Повторный префикс: остаток распознаётся как обычная строка.
        }

        {
          // Встречен "неопределённый" аргумент (не распознаётся как имя аргумента или как значение в кавычках).
          // Здесь он распознаётся как "обычная" строка.

          int current_start = pos;
          // A plain token runs to the next whitespace, and quotes inside it stay ordinary
          // characters, so a"b stays a"b.
          while (pos != end && !helper__is_space(command_line[pos])) { pos += 1; }

          string value = command_line.Substring(current_start, pos - current_start);

          // The token becomes the pending argument's value, or an unnamed argument when none is
          // pending.
          helper__install_arg_value(ref current_arg, value);
          continue;
        }
      }
    }


    /// <summary>
    /// Проверяет что формат имени аргумента является корректным.
    /// </summary>
    private
    static
    bool
    helper__check_arg_name(
      string arg_name
      )
    {
      // An empty name is rejected before its first character is read.
      if (arg_name.Length == 0) { return false; }

      if (!helper__is_name_char_1(arg_name[0])) { return false; }

      for (int i = 1; i != arg_name.Length; ++i)
      {
        if (!helper__is_name_char_2(arg_name[i])) { return false; }
      }

      return true;
    }


    private
    static
    bool
    helper__is_space(
      char ch
      )
    {
      // Only these four characters separate tokens; other Unicode spaces are part of a token.
      return (  ( ch == '\t' )
             || ( ch == '\n' )
             || ( ch == '\r' )
             || ( ch == ' ' )
             );
    }

    private
    static
    bool
    helper__is_name_char_1(
      char c
      )
    {
      // char.IsLetter also accepts non-ASCII letters, so names are not limited to Latin.
      return char.IsLetter(c);
    }

    private
    static
    bool
    helper__is_name_char_2(
      char c
      )
    {
      return ( c == '_' || char.IsLetterOrDigit(c) );
    }


    private
    bool
    helper__parse_quoted_string(
      ref StringBuilder sb,
      string str,
      ref int pos
      )
    {
      int end = str.Length;

      // Parse calls this only at a double quote, so quote is always that character.
      char quote = str[pos];
      pos += 1;

      while (pos != end)
      {
        char ch = str[pos];

        // A doubled quote inside a quoted run stands for one literal quote: for "a""b" the second
        // quote of the pair is appended and scanning continues, giving a"b.
        if (ch == quote)
        {
          // Похоже, это окончание кавычек.
          pos += 1;

          if (pos == end)
          {
            // Конец кавычек.
            return true;
          }


          if (str[pos] != quote)
          {
            // Конец кавычек.
            return true;
          }


          // Необходимо добавить кавычку в результирующую строку.
        }

        // Добавление символа в результирующую строку.


        if (sb == null) { sb = new StringBuilder(); }

        sb.Append(ch);

        pos += 1;
      }


      // Не закрытые ковычки.

      return false;
    }

    /// <summary>
    /// Through ref the caller's pending argument is always null afterward, so each named argument
    /// takes at most one value and later tokens become unnamed.
    /// </summary>
    private
    void
    helper__install_arg_value(
      ref CommandLineArgument arg
      , string value
      )
    {
      if (arg == null)
      {
        // Добавление аргумента без имени со значением value.

        arg = new CommandLineArgument(null, value);
        m_args.Add(arg);
      }
      else
      {
        arg.Value = value;
      }

      arg = null;
    }

    private
    bool
    helper__arg_has_value(
      string name
      )
    {
      // Поиск информации об аргументе.

      SearchResult<int> sr =
        LowerSearch.Exec<tag_descr, string>(
          m_descrs,
          name,
          tag_descr_cmp.Instance
          );


      // A name missing from the registrations is treated as taking no value.
      if (!sr.result) { return false; }

      // Only the WithValue bit is tested, so other flags set alongside it make no difference.
      if ((m_descrs[sr.position].Flags & CommandLineArgumentFlags.WithValue) != CommandLineArgumentFlags.WithValue)
      {
        return false;
      }


      return true;
    }


// Errors

    private
    static
    void
    helper__throw_arg_error__cmd_line_contains_arg_with_incorrect_name()
    {
      throw_sys_error.invalid_argument(
        new t_structure_error_record(
          ste_err_src_id.CommandLineParser,
          ste_err_msg_id.command_line_parser__cmd_line_contains_arg_with_bad_name_0
          ),
        "command_line"
        );
    }


    private
    static
    void
    helper__throw_arg_error__cmd_line_contains_arg_with_empty_name()
    {
      throw_sys_error.invalid_argument(
        new t_structure_error_record(
          ste_err_src_id.CommandLineParser,
          ste_err_msg_id.command_line_parser__cmd_line_contains_arg_with_empty_name_0
          ),
        "command_line"
        );
    }


    private
    static
    void
    helper__throw_arg_error__bad_quoted_value(
      CommandLineArgument arg
      )
    {
      t_structure_error_record error = new t_structure_error_record(
        ste_err_src_id.CommandLineParser,
        ste_err_msg_id.command_line_parser__incorrect_format_of_quoted_value_1
        );

      // A quote error with no pending named argument reports an empty name.
      if (arg == null) { error.push(string.Empty); }
      else { error.push(arg.Name); }

      throw_sys_error.invalid_argument(error, "command_line");
    }
  }
}
