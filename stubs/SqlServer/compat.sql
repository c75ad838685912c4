-- Stand-in for Microsoft SQL Server: T-SQL built-ins and implicit conversions as plain PostgreSQL
-- objects in schema dbo. Run by the stand-in at start (idempotent: CREATE OR REPLACE).
-- The translator (Translator.cs) rewrites syntax (CONVERT, DATEADD(dd,..), TOP, ...) into calls of these.
CREATE SCHEMA IF NOT EXISTS dbo;

CREATE OR REPLACE FUNCTION dbo.getdate() RETURNS timestamp LANGUAGE sql VOLATILE AS $$ SELECT clock_timestamp()::timestamp(3) $$;
CREATE OR REPLACE FUNCTION dbo.getutcdate() RETURNS timestamp LANGUAGE sql VOLATILE AS $$ SELECT (clock_timestamp() AT TIME ZONE 'UTC')::timestamp(3) $$;
CREATE OR REPLACE FUNCTION dbo.newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$ SELECT gen_random_uuid() $$;

-- @@IDENTITY / SCOPE_IDENTITY(): the last identity value generated in this session, NULL if none.
CREATE OR REPLACE FUNCTION dbo.tsql_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE AS $$
BEGIN
  RETURN lastval();
EXCEPTION WHEN others THEN
  RETURN NULL;
END $$;

-- ISNULL(a, b): the translator turns ISNULL(x, '') into isnull(x, tsql_blank(x)) ('' converted to x's type).
CREATE OR REPLACE FUNCTION dbo.isnull(a anycompatible, b anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce(a, b) $$;
CREATE OR REPLACE FUNCTION dbo.tsql_blank(a anyelement) RETURNS anyelement LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE r a%TYPE;
BEGIN
  CASE pg_typeof(a)::text
    WHEN 'timestamp without time zone', 'timestamp with time zone', 'date' THEN r := '1900-01-01';
    WHEN 'integer', 'bigint', 'smallint', 'numeric', 'real', 'double precision', 'money' THEN r := 0;
    WHEN 'boolean' THEN r := false;
    WHEN 'bytea' THEN r := '';
    WHEN 'uuid' THEN r := NULL;
    ELSE r := '';
  END CASE;
  RETURN r;
END $$;

-- strings
CREATE OR REPLACE FUNCTION dbo.len(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim(s, ' ')) $$;
CREATE OR REPLACE FUNCTION dbo.len(n numeric) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(n::text) $$;
CREATE OR REPLACE FUNCTION dbo.datalength(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT octet_length(s) $$;
CREATE OR REPLACE FUNCTION dbo.charindex(f text, s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT position(f in s) $$;
CREATE OR REPLACE FUNCTION dbo.charindex(f text, s text, st integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN coalesce(st, 1) <= 1 THEN position(f in s)
              WHEN position(f in substr(s, st)) = 0 THEN 0
              ELSE position(f in substr(s, st)) + st - 1 END $$;
CREATE OR REPLACE FUNCTION dbo.patindex(p text, s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT coalesce((SELECT i FROM generate_series(1, greatest(length(s), 1)) i
                   WHERE substr(s, i) ILIKE ltrim(p, '%') || CASE WHEN right(p, 1) = '%' THEN '' ELSE '%' END
                     AND (left(p, 1) = '%' OR i = 1) ORDER BY i LIMIT 1), 0) $$;
CREATE OR REPLACE FUNCTION dbo.replicate(s text, n integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT repeat(s, greatest(n, 0)) $$;
CREATE OR REPLACE FUNCTION dbo.space(n integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT repeat(' ', greatest(n, 0)) $$;
CREATE OR REPLACE FUNCTION dbo.stuff(s text, st integer, n integer, r text) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT overlay(s placing coalesce(r, '') from st for n) $$;
CREATE OR REPLACE FUNCTION dbo.str(x double precision, width integer DEFAULT 10, decimals integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN length(v) > width THEN repeat('*', width) ELSE lpad(v, width) END
  FROM (SELECT CASE WHEN decimals > 0 THEN round(x::numeric, decimals)::text ELSE round(x::numeric)::text END AS v) t $$;
CREATE OR REPLACE FUNCTION dbo.isnumeric(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN s ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION dbo.isnumeric(n numeric) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT 1 $$;
CREATE OR REPLACE FUNCTION dbo.isdate(s text) RETURNS integer LANGUAGE plpgsql IMMUTABLE AS $$
BEGIN
  PERFORM s::timestamp; RETURN CASE WHEN s IS NULL THEN 0 ELSE 1 END;
EXCEPTION WHEN others THEN RETURN 0;
END $$;
CREATE OR REPLACE FUNCTION dbo.round(x double precision, n integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT round(x::numeric, n)::double precision $$;
CREATE OR REPLACE FUNCTION dbo.round(x numeric, n integer, f integer) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN coalesce(f, 0) = 0 THEN round(x, n) ELSE trunc(x, n) END $$;
CREATE OR REPLACE FUNCTION dbo.square(x double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT x * x $$;

-- dates (the translator casts date arguments to timestamp and turns the datepart keyword into a string)
CREATE OR REPLACE FUNCTION dbo.tsql_part(p text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower(p)
    WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
    WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'dy' THEN 'dayofyear' WHEN 'y' THEN 'dayofyear'
    WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week'
    WHEN 'dw' THEN 'weekday' WHEN 'w' THEN 'weekday' WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute'
    WHEN 'n' THEN 'minute' WHEN 'ss' THEN 'second' WHEN 's' THEN 'second' WHEN 'ms' THEN 'millisecond'
    ELSE lower(p) END $$;
CREATE OR REPLACE FUNCTION dbo.year(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year from d)::integer $$;
CREATE OR REPLACE FUNCTION dbo.month(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month from d)::integer $$;
CREATE OR REPLACE FUNCTION dbo.day(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day from d)::integer $$;
CREATE OR REPLACE FUNCTION dbo.datepart(p text, d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE dbo.tsql_part(p)
    WHEN 'year' THEN extract(year from d)::integer
    WHEN 'quarter' THEN extract(quarter from d)::integer
    WHEN 'month' THEN extract(month from d)::integer
    WHEN 'dayofyear' THEN extract(doy from d)::integer
    WHEN 'day' THEN extract(day from d)::integer
    WHEN 'week' THEN ((extract(doy from d)::integer + extract(dow from date_trunc('year', d))::integer - 1) / 7) + 1
    WHEN 'weekday' THEN extract(dow from d)::integer + 1
    WHEN 'hour' THEN extract(hour from d)::integer
    WHEN 'minute' THEN extract(minute from d)::integer
    WHEN 'second' THEN floor(extract(second from d))::integer
    WHEN 'millisecond' THEN (floor(extract(milliseconds from d))::integer % 1000)
  END $$;
CREATE OR REPLACE FUNCTION dbo.datename(p text, d timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE dbo.tsql_part(p)
    WHEN 'month' THEN trim(to_char(d, 'Month'))
    WHEN 'weekday' THEN trim(to_char(d, 'Day'))
    ELSE dbo.datepart(p, d)::text END $$;
CREATE OR REPLACE FUNCTION dbo.dateadd(p text, n numeric, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE dbo.tsql_part(p)
    WHEN 'year' THEN d + make_interval(years => trunc(n)::integer)
    WHEN 'quarter' THEN d + make_interval(months => 3 * trunc(n)::integer)
    WHEN 'month' THEN d + make_interval(months => trunc(n)::integer)
    WHEN 'week' THEN d + make_interval(days => 7 * trunc(n)::integer)
    WHEN 'hour' THEN d + trunc(n) * interval '1 hour'
    WHEN 'minute' THEN d + trunc(n) * interval '1 minute'
    WHEN 'second' THEN d + trunc(n) * interval '1 second'
    WHEN 'millisecond' THEN d + trunc(n) * interval '1 millisecond'
    ELSE d + make_interval(days => trunc(n)::integer)
  END $$;
CREATE OR REPLACE FUNCTION dbo.datediff(p text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE dbo.tsql_part(p)
    WHEN 'year' THEN extract(year from b)::integer - extract(year from a)::integer
    WHEN 'quarter' THEN (extract(year from b)::integer * 4 + extract(quarter from b)::integer) - (extract(year from a)::integer * 4 + extract(quarter from a)::integer)
    WHEN 'month' THEN (extract(year from b)::integer * 12 + extract(month from b)::integer) - (extract(year from a)::integer * 12 + extract(month from a)::integer)
    WHEN 'week' THEN ((b::date - extract(dow from b)::integer) - (a::date - extract(dow from a)::integer)) / 7
    WHEN 'hour' THEN floor(extract(epoch from date_trunc('hour', b)) / 3600)::integer - floor(extract(epoch from date_trunc('hour', a)) / 3600)::integer
    WHEN 'minute' THEN floor(extract(epoch from date_trunc('minute', b)) / 60)::integer - floor(extract(epoch from date_trunc('minute', a)) / 60)::integer
    WHEN 'second' THEN floor(extract(epoch from date_trunc('second', b)))::integer - floor(extract(epoch from date_trunc('second', a)))::integer
    WHEN 'millisecond' THEN floor(extract(epoch from b) * 1000 - extract(epoch from a) * 1000)::integer
    ELSE b::date - a::date
  END $$;

-- CONVERT(varchar(n), date, style)
CREATE OR REPLACE FUNCTION dbo.tsql_datestr(d timestamp, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE coalesce(style, 0)
    WHEN 1 THEN to_char(d, 'MM/DD/YY')        WHEN 101 THEN to_char(d, 'MM/DD/YYYY')
    WHEN 2 THEN to_char(d, 'YY.MM.DD')        WHEN 102 THEN to_char(d, 'YYYY.MM.DD')
    WHEN 3 THEN to_char(d, 'DD/MM/YY')        WHEN 103 THEN to_char(d, 'DD/MM/YYYY')
    WHEN 4 THEN to_char(d, 'DD.MM.YY')        WHEN 104 THEN to_char(d, 'DD.MM.YYYY')
    WHEN 5 THEN to_char(d, 'DD-MM-YY')        WHEN 105 THEN to_char(d, 'DD-MM-YYYY')
    WHEN 8 THEN to_char(d, 'HH24:MI:SS')      WHEN 108 THEN to_char(d, 'HH24:MI:SS')
    WHEN 10 THEN to_char(d, 'MM-DD-YY')       WHEN 110 THEN to_char(d, 'MM-DD-YYYY')
    WHEN 11 THEN to_char(d, 'YY/MM/DD')       WHEN 111 THEN to_char(d, 'YYYY/MM/DD')
    WHEN 12 THEN to_char(d, 'YYMMDD')         WHEN 112 THEN to_char(d, 'YYYYMMDD')
    WHEN 14 THEN to_char(d, 'HH24:MI:SS:MS')  WHEN 114 THEN to_char(d, 'HH24:MI:SS:MS')
    WHEN 20 THEN to_char(d, 'YYYY-MM-DD HH24:MI:SS')    WHEN 120 THEN to_char(d, 'YYYY-MM-DD HH24:MI:SS')
    WHEN 21 THEN to_char(d, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 121 THEN to_char(d, 'YYYY-MM-DD HH24:MI:SS.MS')
    WHEN 23 THEN to_char(d, 'YYYY-MM-DD')
    WHEN 126 THEN to_char(d, 'YYYY-MM-DD"T"HH24:MI:SS.MS')
    ELSE to_char(d, 'Mon DD YYYY HH12:MIAM')
  END $$;
CREATE OR REPLACE FUNCTION dbo.tsql_datestr(s text, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT s $$;
CREATE OR REPLACE FUNCTION dbo.tsql_datestr(n numeric, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT n::text $$;
-- CONVERT(datetime, text, style)
CREATE OR REPLACE FUNCTION dbo.tsql_todate(s text, style integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN style IN (3, 103, 4, 104, 5, 105) THEN to_timestamp(s, 'DD/MM/YYYY HH24:MI:SS')::timestamp
              WHEN style IN (8, 108, 14, 114) THEN ('1900-01-01 ' || s)::timestamp
              ELSE s::timestamp END $$;

-- string + string
CREATE OR REPLACE FUNCTION dbo.tsql_textcat(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT a || b $$;
-- datetime +/- number of days
CREATE OR REPLACE FUNCTION dbo.tsql_tsadd(a timestamp, n numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT a + n * interval '1 day' $$;
CREATE OR REPLACE FUNCTION dbo.tsql_tssub(a timestamp, n numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT a - n * interval '1 day' $$;
-- comparisons of strings with numbers (T-SQL converts the string to the number), bit with int
CREATE OR REPLACE FUNCTION dbo.tsql_cmp(a text, b numeric) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sign(trim(a)::numeric - b)::integer $$;
CREATE OR REPLACE FUNCTION dbo.tsql_cmp(a numeric, b text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sign(a - trim(b)::numeric)::integer $$;
CREATE OR REPLACE FUNCTION dbo.tsql_cmp(a boolean, b integer) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sign(a::integer - b)::integer $$;
CREATE OR REPLACE FUNCTION dbo.tsql_cmp(a integer, b boolean) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sign(a - b::integer)::integer $$;

DO $do$
DECLARE
  ops text[][] := ARRAY[['=', '= 0'], ['<>', '<> 0'], ['!=', '<> 0'], ['<', '< 0'], ['>', '> 0'], ['<=', '<= 0'], ['>=', '>= 0']];
  pairs text[][] := ARRAY[['text', 'integer'], ['integer', 'text'], ['text', 'numeric'], ['numeric', 'text'], ['boolean', 'integer'], ['integer', 'boolean']];
  i int; j int; fname text; lt text; rt text; callargs text;
BEGIN
  FOR j IN 1 .. array_length(pairs, 1) LOOP
    lt := pairs[j][1]; rt := pairs[j][2];
    callargs := CASE WHEN lt = 'integer' AND rt = 'text' THEN 'a::numeric, b'
                     WHEN lt = 'text' AND rt = 'integer' THEN 'a, b::numeric'
                     ELSE 'a, b' END;
    FOR i IN 1 .. array_length(ops, 1) LOOP
      IF ops[i][1] = '!=' THEN CONTINUE; END IF;
      fname := format('tsql_op%s_%s_%s', i, left(lt, 4), left(rt, 4));
      EXECUTE format('CREATE OR REPLACE FUNCTION dbo.%I(a %s, b %s) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $f$ SELECT dbo.tsql_cmp(%s) %s $f$',
                     fname, lt, rt, callargs, ops[i][2]);
      IF NOT EXISTS (SELECT 1 FROM pg_operator o JOIN pg_namespace n ON n.oid = o.oprnamespace
                     WHERE n.nspname = 'dbo' AND o.oprname = ops[i][1] AND o.oprleft = lt::regtype AND o.oprright = rt::regtype) THEN
        EXECUTE format('CREATE OPERATOR dbo.%s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = dbo.%I)', ops[i][1], lt, rt, fname);
      END IF;
    END LOOP;
  END LOOP;
  IF NOT EXISTS (SELECT 1 FROM pg_operator o JOIN pg_namespace n ON n.oid = o.oprnamespace
                 WHERE n.nspname = 'dbo' AND o.oprname = '+' AND o.oprleft = 'text'::regtype AND o.oprright = 'text'::regtype) THEN
    CREATE OPERATOR dbo.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = dbo.tsql_textcat);
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator o JOIN pg_namespace n ON n.oid = o.oprnamespace
                 WHERE n.nspname = 'dbo' AND o.oprname = '+' AND o.oprleft = 'timestamp'::regtype AND o.oprright = 'numeric'::regtype) THEN
    CREATE OPERATOR dbo.+ (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = dbo.tsql_tsadd);
    CREATE OPERATOR dbo.- (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = dbo.tsql_tssub);
  END IF;
  -- T-SQL assigns integers to bit columns: let int -> boolean be an assignment cast (needs superuser).
  BEGIN
    UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype AND castcontext = 'e';
  EXCEPTION WHEN insufficient_privilege THEN
    RAISE NOTICE 'int -> boolean assignment cast not set (not superuser)';
  END;
END
$do$;
